// Stand-in for the engine's Component: a part of a GameObject that can receive the engine's messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // Calls the named method, private ones too, when this component has it; messages go only to
        // script components and only while their object is in the scene.
        internal void Send(string message, params object[] args)
        {
            if (!(this is MonoBehaviour) || destroyed) return;
            if (!methods.TryGetValue((GetType(), message), out MethodInfo method))
            {
                method = methods[(GetType(), message)] = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method != null && method.GetParameters().Length == args.Length)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        // Awake comes once, when the component is first in an active object of a playing scene.
        internal void Wake()
        {
            if (awoken || !gameObject.active || !Host.playing) return;
            awoken = true;
            Send("Awake");
        }

        internal Component Clone()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }
}
