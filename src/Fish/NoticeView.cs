using TMPro;

namespace Fish
{
    /// <summary>
    /// The hall notice window (ui_lobby/notice): the notice of user_hallNotice (Hall.notice_url).
    /// Closing it (not the lobby unloading) lets the lobby's start-up popups go on.
    /// </summary>
    public class NoticeView : WindowBase
    {
        public TextMeshProUGUI textNotice;

        void Start()
        {
            textNotice.text = Hall.notice_url;
        }

        void OnDisable()
        {
            if (closing)
                LobbyPopNotice.inst.ShowNotice();
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
