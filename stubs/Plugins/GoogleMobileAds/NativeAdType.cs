// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.NativeAdType).
namespace GoogleMobileAds.Api
{
    public enum NativeAdType { }
}
