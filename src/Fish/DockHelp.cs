using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Customer service button; DockManagerLobby adds it only when the button is not disabled.
    /// </summary>
    public class DockHelp : Dock
    {
        public DockHelp() : base("ui_lobby", "btnHelp", Position.Bottom, 8, true) { }
    }
}
