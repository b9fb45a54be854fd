using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Game menu button: a press opens or closes its menu, raising show/hide_game_ui_menu
    /// (DockManagerGame frees the slot the menu covers). The menu's leave entry leaves the table;
    /// the server's leave then takes the player back to the lobby (Handler).
    /// </summary>
    public class DockGameUIMenu : DockGameUIButton
    {
        GameObject menu;

        public DockGameUIMenu() : base("btnMenu", Position.LeftEdge, 0, true) { }

        public override void Show(Transform parent)
        {
            base.Show(parent);
            menu = go.transform.Find("menu").gameObject;
            Button leave = menu.transform.Find("btn_leave").GetComponent<Button>();
            leave.onClick.RemoveListener(NetSender.LeaveGame);
            leave.onClick.AddListener(NetSender.LeaveGame);
        }

        protected override void OnClick()
        {
            menu.SetActive(!menu.activeSelf);
            EventCenter.Trigger(menu.activeSelf ? "show_game_ui_menu" : "hide_game_ui_menu");
        }
    }
}
