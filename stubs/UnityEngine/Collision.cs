// Stand-in for the engine's Collision: how fast the two bodies met.
namespace UnityEngine
{
    public class Collision
    {
        public Vector3 relativeVelocity;
    }
}
