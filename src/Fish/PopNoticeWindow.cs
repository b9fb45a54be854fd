namespace Fish
{
    /// <summary>
    /// A start-up popup with no script of its own (ui_festival_checkin/festival_main,
    /// ui_shop/member_reward): closing it (not the lobby unloading) lets the lobby's start-up
    /// popups go on.
    /// </summary>
    public class PopNoticeWindow : WindowBase
    {
        void OnDisable()
        {
            if (closing)
                LobbyPopNotice.inst.ShowNotice();
        }
    }
}
