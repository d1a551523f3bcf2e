// Stand-in for the engine's Coroutine: a routine that the host moves on once a frame.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        internal Func<bool> waiting;
        internal MonoBehaviour owner;
        internal string methodName;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        // Runs to the next yield and sets what it waits for; false once the routine has ended.
        internal bool Advance()
        {
            if (!routine.MoveNext()) return false;
            switch (routine.Current)
            {
                case WaitForSeconds wait:
                    float end = Time.time + wait.seconds;
                    waiting = () => Time.time < end;
                    break;
                case WaitWhile wait:
                    waiting = wait.predicate;
                    break;
                default:
                    waiting = () => false;
                    break;
            }
            return true;
        }
    }
}
