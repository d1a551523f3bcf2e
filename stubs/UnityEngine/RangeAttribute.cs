// Stand-in for the engine's RangeAttribute: an inspector slider's bounds, with no effect here.
namespace UnityEngine
{
    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
