// Stand-in for the engine's AudioSource: prints each sound it plays, and nothing while mute.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (!mute) Console.WriteLine($"sound {clip.name} {volumeScale:0.##}");
        }
    }
}
