// Stand-in for the engine's Collider: the shape that a body touches.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
