// Stand-in for UnityEngine.Input (Unity engine): no device. Nothing is pressed and there are no
// touches unless the host or a test says so through the stand-in setters (mousePosition,
// deviceOrientation, SetMouseButton, SetKey, SetTouches). A press or release set between frames
// is seen by GetMouseButtonDown/Up and GetKeyDown/Up during the next frame only (during the
// current frame if set inside one).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each mouse button and key gets a Button record on first use, holding whether it is held and
    /// the frames its last press and release are seen in. Set stamps a frame only when the held
    /// state changes, and Down and Up match that stamp against Time.frameCount, so an edge reports
    /// true for that one frame. Mouse0 to Mouse6 go to the mouse table: Mouse1 is 324 - 323 = 1,
    /// the right button.
    /// </summary>
    public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }
    public enum IMECompositionMode { Auto = 0, On = 1, Off = 2 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
        public float radius { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40,
        RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55,
        Alpha8 = 56, Alpha9 = 57, Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62,
        Question = 63, At = 64, LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94,
        Underscore = 95, BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107,
        L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118,
        W = 119, X = 120, Y = 121, Z = 122, Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261,
        Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267,
        KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278,
        End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290,
        F10 = 291, F11 = 292, F12 = 293, F13 = 294, F14 = 295, F15 = 296,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304,
        RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, RightCommand = 309,
        RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
    }

    public static class Input
    {
        class Button
        {
            public bool held;
            public int downFrame = -1, upFrame = -1;
        }

        static readonly Dictionary<int, Button> mouse = new Dictionary<int, Button>();
        static readonly Dictionary<KeyCode, Button> keys = new Dictionary<KeyCode, Button>();
        static Touch[] touchList = new Touch[0];
        static string typed = "";

        // The frame in which an event set now is seen.
        static int EventFrame { get { return Engine.InFrame ? Time.frameCount : Time.frameCount + 1; } }

        static Button Get<TKey>(Dictionary<TKey, Button> d, TKey k)
        {
            if (!d.TryGetValue(k, out var b)) d[k] = b = new Button();
            return b;
        }
        static void Set(Button b, bool pressed)
        {
            if (b.held == pressed) return;
            b.held = pressed;
            if (pressed) b.downFrame = EventFrame; else b.upFrame = EventFrame;
        }

        /// <summary>Stand-in only: presses (true) or releases (false) a mouse button (0 left, 1 right, 2 middle).</summary>
        public static void SetMouseButton(int button, bool pressed) { Set(Get(mouse, button), pressed); }
        /// <summary>Stand-in only: presses (true) or releases (false) a key.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6) SetMouseButton(key - KeyCode.Mouse0, pressed);
            else Set(Get(keys, key), pressed);
        }
        /// <summary>Stand-in only: the touches there are now (none by default).</summary>
        public static void SetTouches(params Touch[] touches) { touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

        static bool Held(Dictionary<int, Button> d, int k) { return d.TryGetValue(k, out var b) && b.held; }
        static bool Down(Button b) { return b != null && b.downFrame == Time.frameCount; }
        static bool Up(Button b) { return b != null && b.upFrame == Time.frameCount; }
        static Button Find<TKey>(Dictionary<TKey, Button> d, TKey k) { return d.TryGetValue(k, out var b) ? b : null; }

        public static bool GetMouseButton(int button) { return Held(mouse, button); }
        public static bool GetMouseButtonDown(int button) { return Down(Find(mouse, button)); }
        public static bool GetMouseButtonUp(int button) { return Up(Find(mouse, button)); }

        public static bool GetKey(KeyCode key) { return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6 ? GetMouseButton(key - KeyCode.Mouse0) : (Find(keys, key)?.held ?? false); }
        public static bool GetKeyDown(KeyCode key) { return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6 ? GetMouseButtonDown(key - KeyCode.Mouse0) : Down(Find(keys, key)); }
        public static bool GetKeyUp(KeyCode key) { return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6 ? GetMouseButtonUp(key - KeyCode.Mouse0) : Up(Find(keys, key)); }
        public static bool GetKey(string name) { return TryKey(name, out var k) && GetKey(k); }
        public static bool GetKeyDown(string name) { return TryKey(name, out var k) && GetKeyDown(k); }
        public static bool GetKeyUp(string name) { return TryKey(name, out var k) && GetKeyUp(k); }
        /// <summary>
        /// An unknown or empty name gives false here, where Unity throws.
        /// </summary>
        static bool TryKey(string name, out KeyCode key)
        {
            key = KeyCode.None;
            if (string.IsNullOrEmpty(name)) return false;
            if (name == "escape") { key = KeyCode.Escape; return true; }
            if (name == "space") { key = KeyCode.Space; return true; }
            if (name == "return" || name == "enter") { key = KeyCode.Return; return true; }
            if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') { key = (KeyCode)name[0]; return true; }
            if (name.Length == 1 && name[0] >= '0' && name[0] <= '9') { key = (KeyCode)name[0]; return true; }
            return Enum.TryParse(name.Replace(" ", ""), true, out key);
        }

        /// <summary>
        /// Always false here, even when a mapped key is held, unlike Unity, which reads buttons
        /// from the input settings.
        /// </summary>
        public static bool GetButton(string buttonName) { return false; }

        public static bool anyKey
        {
            get
            {
                foreach (var b in mouse.Values) if (b.held) return true;
                foreach (var b in keys.Values) if (b.held) return true;
                return false;
            }
        }
        public static bool anyKeyDown
        {
            get
            {
                foreach (var b in mouse.Values) if (Down(b)) return true;
                foreach (var b in keys.Values) if (Down(b)) return true;
                return false;
            }
        }

        /// <summary>Settable here (stand-in): where the host says the pointer is, in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>Settable here (stand-in); Unknown unless the host sets it.</summary>
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Unknown;
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

        public static void ResetInputAxes()
        {
            mouse.Clear();
            keys.Clear();
            touchList = new Touch[0];
            typed = "";
        }
    }
}
