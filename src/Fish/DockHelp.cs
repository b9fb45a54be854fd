using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Customer service button; DockManagerLobby adds it only when the button is not disabled.
    /// A press opens the service (LuaUtils.GotoVIP: the VIP service from VIP 3).
    /// </summary>
    public class DockHelp : DockGameUIButton
    {
        public DockHelp() : base("ui_lobby", "btnHelp", Position.Bottom, 8, true) { }

        protected override void OnClick()
        {
            LuaUtils.GotoVIP();
        }
    }
}
