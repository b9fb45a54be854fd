/*
 * Routes the primary mouse button or touch to TouchListener objects in three phases. Each frame
 * the Poller calls Begin on press, Move while held after the position has changed, and End on
 * release, each with the point converted by Position.Screen2UI. Begin chooses which listeners
 * receive the rest of the gesture, and Move and End go only to those.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Hands the screen touch (the primary pointer) to the registered listeners, the newest first.
    /// A hidden object made on the first Add polls the pointer each frame.
    /// </summary>
    public static class TouchEngine
    {
        /// <summary>
        /// Kept in the order they were added; Begin walks from the end, so the most recently added
        /// listener is asked first.
        /// </summary>
        static readonly List<TouchListener> listeners = new List<TouchListener>();
        /// <summary>
        /// Listeners that accepted the current press, in the order they were asked; emptied by the
        /// next Begin and by End.
        /// </summary>
        static readonly List<TouchListener> claimed = new List<TouchListener>();
        static Poller poller;

        public static void Add(TouchListener listener)
        {
            // A second Add of the same listener is ignored, so it is never asked twice per press.
            if (listener == null || listeners.Contains(listener)) return;
            if (poller == null)
            {
                var go = new GameObject("[TouchEngine]");
                Object.DontDestroyOnLoad(go);
                poller = go.AddComponent<Poller>();
            }
            listeners.Add(listener);
        }

        public static void Remove(TouchListener listener)
        {
            listeners.Remove(listener);
            claimed.Remove(listener);
        }

        static void Begin(Vector2 pt)
        {
            claimed.Clear();
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                // A callback may Remove listeners during the walk; indexes that no longer exist
                // are skipped. A listener without onTouchBegin claims without being asked, and a
                // swallowing one keeps every older listener from getting the press.
                if (i >= listeners.Count) continue;
                var l = listeners[i];
                if (!l.enable) continue;
                if (l.onTouchBegin != null && !l.onTouchBegin(pt)) continue;
                claimed.Add(l);
                if (l.swallow) break;
            }
        }

        static void Move(Vector2 pt)
        {
            // Iterates over a copy, so callbacks can Remove listeners.
            foreach (var l in claimed.ToArray())
                if (l.enable) l.onTouchMove?.Invoke(pt);
        }

        static void End(Vector2 pt)
        {
            var list = claimed.ToArray();
            claimed.Clear();
            foreach (var l in list)
                if (l.enable) l.onTouchEnd?.Invoke(pt);
        }

        sealed class Poller : MonoBehaviour
        {
            Vector3 last;

            void Update()
            {
                Vector3 screen = Input.mousePosition;
                if (Input.GetMouseButtonDown(0))
                {
                    last = screen;
                    Begin(Position.Screen2UI(screen));
                }
                else if (Input.GetMouseButton(0) && screen != last)
                {
                    last = screen;
                    Move(Position.Screen2UI(screen));
                }
                // Checked apart from the branches above, so a press and a release in the same
                // frame give Begin followed by End.
                if (Input.GetMouseButtonUp(0)) End(Position.Screen2UI(screen));
            }
        }
    }
}
