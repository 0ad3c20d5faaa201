// Stand-in for Unity Ads' ShowResult, the outcome type that the game's ad event carries.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
}
