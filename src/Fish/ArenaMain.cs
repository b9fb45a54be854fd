using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Arena lobby window (ui_arena_lobby/arena_main), which the "match_info" reply opens: the
    /// match of Arena.inst.arenaInfo (its hours, the player's score and rank, the week's champion
    /// and the ranking). Enter goes to the game for that match, where SceneGame asks to be seated
    /// (MatchEnter); the other buttons ask for the hall of fame, the rewards and yesterday's result.
    /// </summary>
    public class ArenaMain : WindowBase
    {
        public Text textTime;
        public Text textScore;
        public Text textRank;
        public Text textChampion;
        /// <summary>A ranking line to copy, with "rank", "name" and "score" texts.</summary>
        public GameObject item;

        void Start()
        {
            MsgArenaInfo info = Arena.inst.arenaInfo;
            textTime.text = Utils.Timestamp2Range(info.stime, info.etime);
            textScore.text = info.score.ToString();
            textRank.text = info.rank > 0 ? info.rank.ToString() : "-";
            textChampion.text = info.weekCp.Count > 0 ? info.weekCp["nm"] + " " + info.weekCp["s"] : "";
            item.SetActive(false);
            foreach (var rk in info.rkLst)
                ArenaYest.AddLine(item, rk.rk, rk.nm, rk.s);
        }

        public void OnBtnEnter()
        {
            Logic.EnterRoom(Arena.inst.arenaInfo.roomId);
        }

        public void OnBtnKing()
        {
            NetSender.SendFishMsg("match", "famous", "roomId", Arena.inst.arenaInfo.roomId);
        }

        public void OnBtnReward()
        {
            NetSender.ArenaRewardList();
        }

        public void OnBtnYesterday()
        {
            NetSender.SendFishMsg("match", "info_ystd", "roomId", Arena.inst.arenaInfo.roomId);
        }

        /// <summary>
        /// Asks the server to seat the player in the arena room SceneGame is entering
        /// (Logic.enterRoomId); success comes as "table_info", failure as "match_enter".
        /// </summary>
        public static void MatchEnter()
        {
            NetSender.SendFishMsg("match", "enter", "roomId", Logic.enterRoomId);
        }
    }
}
