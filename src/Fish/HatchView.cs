using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay of the egg hatching: puts the egg entry (GameEffectEggDrop: eggs dropped by
    /// bosses fly into it, a tap opens the hatchery) on the table, and opens the hatch window when
    /// the hatch state the tap asked for arrives (Hatch.isShowWindow). The mystical eggs of the
    /// players who come to the table (hatch_update_players, entering) show over their seats, each
    /// filling up as the pushes come (HatchMystical); the player's own, once full and collected
    /// here (egg_collect_drop), flies to the middle and opens with its rewards.
    /// </summary>
    public class HatchView : MonoBehaviour
    {
        void Start()
        {
            Asset.LoadPrefab(transform, "ui_hatch", "game_egg", true);
        }

        void OnEnable()
        {
            EventCenter.Listen("hatch_total_info", OnEvtTotalInfo);
            EventCenter.Listen("hatch_update_players", OnEvtUpdatePlayers);
            EventCenter.Listen("hatch_hatch_move_to_center", OnEvtMoveToCenter);
            NetCenter.Listen("egg_collect_drop", OnMsgDrop);
        }

        void OnDisable()
        {
            EventCenter.Ignore("hatch_total_info", OnEvtTotalInfo);
            EventCenter.Ignore("hatch_update_players", OnEvtUpdatePlayers);
            EventCenter.Ignore("hatch_hatch_move_to_center", OnEvtMoveToCenter);
            NetCenter.Ignore("egg_collect_drop", OnMsgDrop);
        }

        void OnEvtTotalInfo(params object[] arr)
        {
            if (!Hatch.Instance.isShowWindow)
                return;
            Hatch.Instance.isShowWindow = false;
            UIPopup.Load("ui_hatch", "hatch_main", true);
        }

        /// <summary>
        /// Payload: entering, the eggs by user id.
        /// </summary>
        void OnEvtUpdatePlayers(params object[] arr)
        {
            if (!(bool)arr[0])
                return;
            foreach (var pair in (Dictionary<long, List<MysticalEgg>>)arr[1])
            {
                PlayerInfo player = Game.players.Get(pair.Key);
                if (player == null)
                    continue;
                Vector2 seat = Position.GetSeatPositionUI(Position.GetRelativeSeat(player.seatId));
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    var egg = Asset.LoadPrefab<HatchMystical>(transform, "ui_hatch", "hatch_mystical", true);
                    egg.transform.localPosition = seat + new Vector2(80 * i, 150);
                    egg.SetData(pair.Value[i], pair.Key, i);
                }
            }
        }

        void OnMsgDrop(object obj)
        {
            var msg = (MsgGetHatchReawrdsGame)obj;
            if (msg.code != 0 || msg.userId != Me.userId)
                return;
            foreach (var egg in GetComponentsInChildren<HatchMystical>())
            {
                if (egg._userId == Me.userId && egg.mysticalEgg.pos == msg.position)
                {
                    drop = msg;
                    dropEgg = egg.mysticalEgg.eggId;
                    egg.MoveToCenter();
                }
            }
        }

        void OnEvtMoveToCenter(params object[] arr)
        {
            UIPopup.Load<HatchOpenEggCommon>("ui_hatch", "hatch_open_egg").SetReward(drop.rewards, Config.GetItemIcon(Config.GetConfigEggId(dropEgg)));
        }

        MsgGetHatchReawrdsGame drop;
        int dropEgg;
    }
}
