using System;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Touch handlers registered with TouchEngine; points are in UI coordinates. A listener whose
    /// onTouchBegin returns true (or is not set) follows that touch with onTouchMove and
    /// onTouchEnd; with swallow set it also keeps the touch from the listeners below it.
    /// </summary>
    public class TouchListener
    {
        public bool enable = true;
        public bool swallow;
        public Func<Vector2, bool> onTouchBegin;
        public Action<Vector2> onTouchMove;
        public Action<Vector2> onTouchEnd;
    }
}
