namespace Fish
{
    /// <summary>
    /// Monthly and festival check-in state, and the lobby start video, from the fish game data.
    /// The check-in info reply (month_checkin_fish_update_new) opens the check-in window (not in
    /// a room), or refreshes it ("sign_update") when it is open; a check-in shows its rewards and
    /// asks again, which only refreshes.
    /// </summary>
    public class Sign
    {
        public static Sign inst = new Sign();

        public static bool canSign;
        public static bool festivalCheckIn;
        public static bool showStartVideo;
        public static string showVideoName = "";

        /// <summary>The last check-in info, which the window shows.</summary>
        public MsgSiginUpdate data;

        bool checkedIn;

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
            bool open = !checkedIn && Global.currentScene != SceneGame.SCENE_GAME;
            checkedIn = false;
            if (msg.code != 0)
                return;
            data = msg;
            canSign = !msg.checkedToday;
            if (open)
                UIPopup.Load("ui_lobby", "sign_in", true);
            EventCenter.Trigger("sign_update");
        }

        public void SetChectInData(MsgSigninCheckin msg)
        {
            canSign = false;
            checkedIn = true;
            GameReward.Inst.ShowReward(msg.rewards);
            NetSender.SignInInfo();
        }
    }
}
