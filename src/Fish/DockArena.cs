/*
 * Arena dock button, shown only when the room list holds room 28010; a click asks the server for
 * that room's match info.
 */
using UnityEngine;

namespace Fish
{
    public class DockArena : DockGameUIButton
    {
        public DockArena() : base("ui_arena", "arena_btn", Position.Left, 0, false) { }

        void Start()
        {
            if (RoomList.inst.GetRoomInfo(28010) != null)
            {
                Show();
            }
        }

        // The match's info opens the arena window (Handler).
        protected override void OnClick()
        {
            NetSender.SendFishMsg("match", "info", "roomId", 28010);
        }
    }
}
