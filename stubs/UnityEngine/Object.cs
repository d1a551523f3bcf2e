// Stand-in for the engine's Object: a named thing that a thrown-away scene turns into null.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Objects of a thrown-away scene compare equal to null, so a new scene's singletons take over.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { layer = original.layer };
            var copies = new Dictionary<Component, Component> { [original.transform] = copy.transform };
            foreach (Component c in original.components)
            {
                if (c != original.transform) copies[c] = copy.Add(c.Clone());
            }
            // Fields that named the original's components now name the copy's own.
            foreach (Component clone in copy.components)
            {
                for (var type = clone.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(clone) is Component c && copies.TryGetValue(c, out Component mine)) f.SetValue(clone, mine);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (Host.playing) copy.Awake();
            return copy;
        }
    }
}
