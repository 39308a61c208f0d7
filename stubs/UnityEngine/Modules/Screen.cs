// Stand-in for Unity's screen and device types (Screen, ScreenOrientation, SleepTimeout, Handheld, ScreenCapture): a 720 x 1280 phone screen.
using System;

namespace UnityEngine
{
    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; } = 720;
        public static int height { get; } = 1280;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void Reset()
        {
            orientation = ScreenOrientation.Portrait;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("[Android] Handheld.Vibrate"); }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            Console.WriteLine("[Screenshot] " + filename);
            // Writes a blank white image of screen size rather than the rendered frame that Unity
            // captures.
            System.IO.File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }
}
