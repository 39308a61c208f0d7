// Stand-in for the Heyzap ads SDK (Heyzap.HZInterstitialAd): available once Heyzap started; Show prints a line and reports "show" then "hide".
using System;

namespace Heyzap
{
    public class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        internal static bool available;
        private static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void Show()
        {
            Console.WriteLine("[Ad] Heyzap interstitial shown");
            listener?.Invoke("show", "default");
            listener?.Invoke("hide", "default");
        }
    }
}
