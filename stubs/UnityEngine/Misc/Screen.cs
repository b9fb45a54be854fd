// Stand-in for UnityEngine.Screen (Unity engine): a 1920x1080 landscape screen that
// SetResolution changes; orientation, autorotation and sleep settings are kept.
namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    /// <summary>
    /// Empty here; Unity's SleepTimeout defines the constants NeverSleep and SystemSetting.
    /// </summary>
    public static class SleepTimeout
    {
    }

    public static class Screen
    {
        static int w = 1920, h = 1080;

        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        /// <summary>
        /// Follows SetResolution and always reports 60 Hz, since every preferredRefreshRate is
        /// ignored; in Unity this is the display's own mode, not the window's.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = w, height = h, refreshRate = 60 }; } }
        public static Rect safeArea { get { return new Rect(0f, 0f, w, h); } }

        public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            w = width;
            h = height;
            fullScreen = fullscreen;
        }
        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode) { SetResolution(width, height, fullscreenMode != FullScreenMode.Windowed); fullScreenMode = fullscreenMode; }
        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate) { SetResolution(width, height, fullscreenMode); }
    }
}
