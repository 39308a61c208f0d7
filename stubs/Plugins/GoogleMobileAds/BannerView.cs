// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.BannerView): loads at once; Show prints a line.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private bool loaded;
        private EventHandler<EventArgs> onAdLoaded;

        // A handler added after the load hears it at once.
        public event EventHandler<EventArgs> OnAdLoaded
        {
            add
            {
                onAdLoaded += value;
                if (loaded)
                {
                    value(this, EventArgs.Empty);
                }
            }
            remove
            {
                onAdLoaded -= value;
            }
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            onAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Console.WriteLine("[Ad] AdMob banner shown");
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
        }
    }
}
