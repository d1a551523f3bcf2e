// Stand-in for the engine's WaitWhile: a coroutine waits, checking once a frame, while this is true.
using System;

namespace UnityEngine
{
    public class WaitWhile
    {
        internal readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }
}
