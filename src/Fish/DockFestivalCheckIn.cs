using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Festival check-in button, shown while the festival check-in is open.
    /// </summary>
    public class DockFestivalCheckIn : Dock
    {
        public DockFestivalCheckIn() : base("ui_festival_checkin", "festival_btn", Position.Left, 9, false) { }

        void Start()
        {
            if (Sign.festivalCheckIn)
            {
                Show();
            }
        }
    }
}
