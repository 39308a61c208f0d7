// Stand-in for the Heyzap ads SDK (Heyzap.HZIncentivizedAd): available after Fetch until shown; Show prints a line and reports "show", "incentivized_result_complete", "hide".
using System;

namespace Heyzap
{
    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        private static bool fetched;
        private static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            fetched = true;
        }

        public static bool IsAvailable()
        {
            return fetched;
        }

        public static void Show()
        {
            fetched = false;
            Console.WriteLine("[Ad] Heyzap incentivized video shown");
            listener?.Invoke("show", "default");
            listener?.Invoke("incentivized_result_complete", "default");
            listener?.Invoke("hide", "default");
        }
    }
}
