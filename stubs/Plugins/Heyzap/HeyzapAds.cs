// Stand-in for the Heyzap ads SDK (Heyzap.HeyzapAds): Start makes the interstitial available.
namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            HZInterstitialAd.available = true;
        }
    }
}
