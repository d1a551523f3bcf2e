// Stand-in for the engine's MonoBehaviour: a script component that runs coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Runs the routine up to its first yield now, and on once a frame after the Updates.
        public void StartCoroutine(IEnumerator routine) => Run(new Coroutine(routine));

        public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public void StartCoroutine(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] args = method.GetParameters().Length == 0 ? new object[0] : new[] { value };
            var routine = (IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            Run(new Coroutine(routine) { owner = this, methodName = methodName });
        }

        // Stops the routines that StartCoroutine(methodName) started on this script.
        public void StopCoroutine(string methodName)
        {
            Host.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
        }

        void Run(Coroutine coroutine)
        {
            if (coroutine.Advance()) Host.coroutines.Add(coroutine);
        }
    }
}
