// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.AdRequest and its Builder): an empty request.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
