// Stand-in for the engine's AudioClip: a named, blank placeholder.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }
}
