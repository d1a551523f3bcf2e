// Stand-in for the engine's ad service: ready unless a test says otherwise; its ad closes at once.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized = true;
        public static bool isSupported = true;
        public static bool isShowing => false;

        public static bool IsReady() => isInitialized;

        public static void Show() => System.Console.WriteLine("ad shown");
    }
}
