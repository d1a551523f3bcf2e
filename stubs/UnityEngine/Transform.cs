// Stand-in for the engine's Transform: where an object stands and how it is turned.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        // Moves along the object's own axes.
        public void Translate(Vector3 translation) => position += rotation * translation;

        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    }
}
