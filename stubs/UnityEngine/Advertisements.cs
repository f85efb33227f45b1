// Stand-in for Unity's ad service: not Unity Ads. No ad is ever ready here, so every end screen
// follows its no-ad branch.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported => false;
        public static bool isShowing => false;
        public static void Initialize(string gameId, bool testMode) { }
        public static bool IsReady() => false;
        public static void Show() { }
    }
}
