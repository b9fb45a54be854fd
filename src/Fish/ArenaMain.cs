using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Arena lobby window ("match_info"): the player's score and rank in the match, the entry fee,
    /// and the buttons to enter, see rewards, the hall of fame and yesterday's ranking.
    /// </summary>
    public class ArenaMain : WindowBase
    {
        public Text textScore;
        public Text textRank;
        public Text textFee;

        /// <summary>
        /// Asks the server to seat the player in the arena room SceneGame is entering
        /// (Logic.enterRoomId); success comes as "table_info", failure as "match_enter".
        /// </summary>
        public static void MatchEnter()
        {
            NetSender.SendFishMsg("match", "enter", "roomId", Logic.enterRoomId);
        }

        void Start()
        {
            MsgArenaInfo info = Arena.inst.arenaInfo;
            if (info == null)
                return;
            textScore.text = info.score.ToString();
            textRank.text = info.rank > 0 ? info.rank.ToString() : "-";
            textFee.text = info.fee.ToString();
        }

        public void OnBtnEnter()
        {
            MsgArenaInfo info = Arena.inst.arenaInfo;
            if (info == null)
                return;
            CloseWindow();
            Logic.EnterRoom(info.roomId);
        }

        public void OnBtnReward()
        {
            NetSender.ArenaRewardList();
        }

        public void OnBtnKing()
        {
            NetSender.SendFishMsg("match", "famous");
        }

        public void OnBtnYesterday()
        {
            NetSender.SendFishMsg("match", "info_ystd");
        }
    }
}
