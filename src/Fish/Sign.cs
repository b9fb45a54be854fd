namespace Fish
{
    /// <summary>
    /// Monthly and festival check-in state, and the lobby start video, from the fish game data.
    /// The check-in reply (month_checkin_fish_update_new) opens the check-in window.
    /// </summary>
    public class Sign
    {
        public static Sign inst = new Sign();

        public static bool canSign;
        public static bool festivalCheckIn;
        public static bool showStartVideo;
        public static string showVideoName = "";

        public void InitGameData(MsgGameData msg)
        {
            if (msg.gameId != Global.gameId || msg.gdata == null)
                return;
            canSign = msg.gdata.checkIn == 0;
            festivalCheckIn = msg.gdata.activityCheckin != 0;
            showStartVideo = msg.gdata.show_ad_video;
            showVideoName = msg.gdata.show_video_name ?? "";
        }

        public void SetSignData(MsgSiginUpdate msg)
        {
            UIPopup.Load("ui_lobby", "sign_in", true);
        }

        public void SetChectInData(MsgSigninCheckin msg)
        {
            canSign = false;
        }
    }
}
