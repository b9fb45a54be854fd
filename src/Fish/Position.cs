using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Coordinates of the game table. UI space is the canvas, origin at the screen centre, sized
    /// from the 1136 x 640 design (the short side is kept, the long one follows the screen).
    /// View space is the fish world, 100 UI units per unit. Percent space is what the server
    /// sends, -0.5..0.5 across the table as seats 1 and 2 see it; seats 3 and 4 sit on the far
    /// side, so for them the table is turned half round (see SceneGame rotating GameView).
    /// Relative seats: 1 bottom left, 2 bottom right, 3 top right, 4 top left.
    /// </summary>
    public static class Position
    {
        public const float designWidth = 1136f;
        public const float designHeight = 640f;
        private const float pixelsPerUnit = 100f;

        public static float uiWidth = designWidth;
        public static float uiHeight = designHeight;
        public static float halfUIWidth = designWidth / 2;
        public static float halfUIHeight = designHeight / 2;

        public static void Init()
        {
            float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : designWidth / designHeight;
            if (aspect >= designWidth / designHeight)
            {
                uiHeight = designHeight;
                uiWidth = designHeight * aspect;
            }
            else
            {
                uiWidth = designWidth;
                uiHeight = designWidth / aspect;
            }
            halfUIWidth = uiWidth / 2;
            halfUIHeight = uiHeight / 2;
        }

        /// <summary>
        /// The seat as the local player sees it: players at seats 3 and 4 see the table turned, so
        /// 1 and 3, 2 and 4 swap places.
        /// </summary>
        public static int GetRelativeSeat(int seatId)
        {
            if (Game.seatId > 2)
                return (seatId + 1) % 4 + 1;
            return seatId;
        }

        private static float Flip
        {
            get { return Game.seatId > 2 ? -1f : 1f; }
        }

        public static Vector2 Percent2ValueUI(float x, float y)
        {
            return new Vector2(x * uiWidth, y * uiHeight) * Flip;
        }

        public static Vector2 Value2PercentUI(Vector2 ui)
        {
            return new Vector2(ui.x / uiWidth, ui.y / uiHeight) * Flip;
        }

        public static Vector2 UI2View(Vector2 ui)
        {
            return ui / pixelsPerUnit;
        }

        public static Vector2 View2UI(Vector2 view)
        {
            return view * pixelsPerUnit;
        }

        /// <summary>
        /// View space to the 1136 x 640 design rectangle, the same on every screen.
        /// </summary>
        public static Vector2 View2Design(Vector2 view)
        {
            Vector2 ui = View2UI(view);
            return new Vector2(ui.x / uiWidth * designWidth, ui.y / uiHeight * designHeight);
        }

        public static Vector3 Screen2UI(Vector2 screen)
        {
            return new Vector3((screen.x / Screen.width - 0.5f) * uiWidth, (screen.y / Screen.height - 0.5f) * uiHeight, 0);
        }

        /// <summary>
        /// Where a ray from pos along dir leaves the screen, in view space.
        /// </summary>
        public static Vector2 GetCollisionEdgePosView(Vector2 pos, Vector2 dir)
        {
            float halfW = halfUIWidth / pixelsPerUnit;
            float halfH = halfUIHeight / pixelsPerUnit;
            float t = float.MaxValue;
            if (dir.x > 0) t = Mathf.Min(t, (halfW - pos.x) / dir.x);
            else if (dir.x < 0) t = Mathf.Min(t, (-halfW - pos.x) / dir.x);
            if (dir.y > 0) t = Mathf.Min(t, (halfH - pos.y) / dir.y);
            else if (dir.y < 0) t = Mathf.Min(t, (-halfH - pos.y) / dir.y);
            if (t == float.MaxValue)
                return pos;
            return pos + dir * Mathf.Max(t, 0);
        }

        /// <summary>
        /// A point of a seat's corner: seats 1 and 4 are on the left quarter, 2 and 3 on the right;
        /// inset is the distance in from the bottom (seats 1, 2) or top (3, 4) edge.
        /// </summary>
        private static Vector2 SeatPoint(int relativeSeat, float inset)
        {
            float x = (relativeSeat == 1 || relativeSeat == 4) ? -uiWidth * 0.25f : uiWidth * 0.25f;
            float y = relativeSeat <= 2 ? -halfUIHeight + inset : halfUIHeight - inset;
            return new Vector2(x, y);
        }

        public static Vector2 GetCannonPositionUI(int relativeSeat)
        {
            return SeatPoint(relativeSeat, 0);
        }

        public static Vector2 GetBatteryPositionUI(int relativeSeat)
        {
            return SeatPoint(relativeSeat, 40);
        }

        public static Vector2 GetSeatPositionUI(int relativeSeat)
        {
            return SeatPoint(relativeSeat, 60);
        }

        public static Vector2 GetFirePositionUI(int relativeSeat)
        {
            return SeatPoint(relativeSeat, 100);
        }

        /// <summary>
        /// The gold/diamond panel beside the cannon, on the side towards the screen centre.
        /// </summary>
        public static Vector2 GetPropertyPositionUI(int relativeSeat)
        {
            Vector2 p = SeatPoint(relativeSeat, 40);
            p.x += (relativeSeat == 1 || relativeSeat == 4) ? 200 : -200;
            return p;
        }

        public static Vector3 GetSwingPositionUI(int relativeSeat)
        {
            return SeatPoint(relativeSeat, 220);
        }

        public static Vector2 GetBossScorePanelPositionUI()
        {
            return new Vector2(0, uiHeight * 0.25f);
        }
    }
}
