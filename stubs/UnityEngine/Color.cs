// Stand-in for the engine's Color.
namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public static Color magenta => new Color { r = 1, b = 1, a = 1 };
    }
}
