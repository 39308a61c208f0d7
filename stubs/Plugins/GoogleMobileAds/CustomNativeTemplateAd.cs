// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.CustomNativeTemplateAd): only named by CustomNativeEventArgs.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
