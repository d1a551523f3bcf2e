// Stand-in for the engine's ForceMode: with mass 1, both modes change the velocity by the force itself.
namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse,
        VelocityChange
    }
}
