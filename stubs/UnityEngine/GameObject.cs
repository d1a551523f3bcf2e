// Stand-in for the engine's GameObject: a named holder of components that can be shown and hidden.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public int layer;
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Prints the object's name and new state, which Unity's SetActive does not do.
            Console.WriteLine(name + (value ? " shown" : " hidden"));
            if (value && Host.playing) Awake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = (T)Add(new T());
            if (Host.playing && active) Awake();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return null;
        }

        // The host sends OnMouseDown this way to the object that was clicked.
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            // A message that no component has is skipped silently here, whereas Unity logs an
            // error for it by default.
            foreach (Component c in components.ToArray()) c.Send(methodName, args);
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Host.components.Add(component);
            return component;
        }

        internal void Awake()
        {
            foreach (Component c in components.ToArray()) c.Wake();
        }
    }
}
