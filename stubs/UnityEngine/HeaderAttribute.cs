// Stand-in for the engine's HeaderAttribute: an inspector heading, with no effect here.
namespace UnityEngine
{
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
