// Stand-in for the engine's Camera: the first one made is main, on a screen of 1080 by 1920 unless set.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static Camera first;
        public float orthographicSize;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        public Camera()
        {
            if (first == null) first = this;
        }

        public static Camera main => first;
    }
}
