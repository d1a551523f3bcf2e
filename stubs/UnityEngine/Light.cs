// Stand-in for the engine's Light: how bright it is and how far it reaches.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity;
        public float range;
    }
}
