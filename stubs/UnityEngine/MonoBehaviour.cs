// Stand-in for the engine's MonoBehaviour: a script component that runs coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Runs the routine up to its first yield now, and on once a frame after the Updates.
        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            if (coroutine.Advance()) Host.coroutines.Add(coroutine);
        }

        public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public void StartCoroutine(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] args = method.GetParameters().Length == 0 ? new object[0] : new[] { value };
            StartCoroutine((IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null));
        }
    }
}
