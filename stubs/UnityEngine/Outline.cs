// Stand-in for the outline effect: while enabled, the die is drawn with its selection outline.
namespace cakeslice
{
    public class Outline : UnityEngine.Behaviour
    {
    }
}
