// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.AdSize): only the smart banner size.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }
}
