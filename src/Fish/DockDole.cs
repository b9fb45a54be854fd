using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Discount gift wheel button, shown while a dole offer runs; at Right in the lobby and at
    /// LeftNext in game.
    /// </summary>
    public class DockDole : Dock
    {
        public DockDole() : base("ui_dole", "dole_btn", Position.Right, 10, false) { }

        void Start()
        {
            pos = Game.playing ? Position.LeftNext : Position.Right;
            Refresh();
        }

        void OnEnable()
        {
            EventCenter.Listen("dole_update", Refresh);
            EventCenter.Listen("dole_end", OnEvtDoleEnd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("dole_update", Refresh);
            EventCenter.Ignore("dole_end", OnEvtDoleEnd);
        }

        void Refresh(params object[] arr)
        {
            MsgDoleUpdate info = DoleData.inst.info;
            if (info != null && (info.gift1 != null || info.gift2 != null) && info.endTime > Utils.GetTimeStamp())
                Show();
            else if (visible)
                Hide();
        }

        void OnEvtDoleEnd(object[] arr)
        {
            Hide();
        }
    }
}
