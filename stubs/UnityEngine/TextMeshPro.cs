// Stand-in for TextMeshPro's text component: prints "<object name>: <text>" whenever its text changes.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                if (value != shown) System.Console.WriteLine(gameObject.name + ": " + value);
                shown = value;
            }
        }
    }
}
