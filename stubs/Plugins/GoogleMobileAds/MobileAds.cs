// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.MobileAds): initialisation does nothing.
namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
