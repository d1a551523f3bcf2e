// Stand-in for the engine's Application: prints the address instead of opening a browser.
namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url) => System.Console.WriteLine("open " + url);
    }
}
