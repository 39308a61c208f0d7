// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.AdPosition).
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom
    }
}
