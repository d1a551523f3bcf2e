// Stand-in for the engine's BoxCollider: an upright box; as a trigger it tells bodies that enter or leave it.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Contains(Vector3 point)
        {
            Vector3 d = point - (transform.position + center);
            return MathF.Abs(d.x) <= size.x / 2 && MathF.Abs(d.y) <= size.y / 2 && MathF.Abs(d.z) <= size.z / 2;
        }
    }
}
