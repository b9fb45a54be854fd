using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// One seat's cannon on the table (the view ui_player/player holds four, by relative seat
    /// 1..4): who sits there, their gold and gun multiple, and the cannon turned to the aim
    /// ("rotate_battery"). At the local player's seat the buttons step the multiple between the
    /// table's lowest weapon and the best unlocked one (gchg).
    /// </summary>
    public class Battery : MonoBehaviour
    {
        public int relativeSeat;
        /// <summary>Shown while the seat is taken.</summary>
        public GameObject seat;
        public Text nameText;
        public Text goldText;
        public Text multipleText;
        public Transform cannon;
        /// <summary>The multiple buttons, shown at the local player's seat only.</summary>
        public GameObject buttons;

        PlayerInfo player;

        int SeatId
        {
            // The relative seat mapping is its own inverse.
            get { return Position.GetRelativeSeat(relativeSeat); }
        }

        void OnEnable()
        {
            EventCenter.Listen("player_enter", OnEventRefresh);
            EventCenter.Listen("player_leave", OnEventRefresh);
            EventCenter.Listen("gold_info_change", OnEventGold);
            EventCenter.Listen("multiple_changed", OnEventRefresh);
            EventCenter.Listen("rotate_battery", OnEventRotate);
        }

        void OnDisable()
        {
            EventCenter.Ignore("player_enter", OnEventRefresh);
            EventCenter.Ignore("player_leave", OnEventRefresh);
            EventCenter.Ignore("gold_info_change", OnEventGold);
            EventCenter.Ignore("multiple_changed", OnEventRefresh);
            EventCenter.Ignore("rotate_battery", OnEventRotate);
        }

        void Start()
        {
            transform.localPosition = Position.GetBatteryPositionUI(relativeSeat);
            Refresh();
        }

        void OnEventRefresh(object[] arr)
        {
            Refresh();
        }

        void Refresh()
        {
            player = Game.players != null ? Game.players.Get(SeatId) : null;
            seat.SetActive(player != null);
            if (player == null)
                return;
            bool isMe = player.userId == Me.userId;
            buttons.SetActive(isMe);
            nameText.text = player.name;
            multipleText.text = player.curWeapon.multiple.ToString();
            ShowGold(isMe ? HandlerPlayerProperty.inst.gold : player.gold);
        }

        /// <summary>Payload: user id, gold.</summary>
        void OnEventGold(object[] arr)
        {
            if (player != null && Convert.ToInt64(arr[0]) == player.userId)
                ShowGold(Convert.ToInt64(arr[1]));
        }

        void ShowGold(long gold)
        {
            goldText.text = gold.ToString();
        }

        /// <summary>Payload: user id, aim point (UI).</summary>
        void OnEventRotate(object[] arr)
        {
            if (player == null || Convert.ToInt64(arr[0]) != player.userId)
                return;
            Vector2 dir = (Vector2)arr[1] - Position.GetCannonPositionUI(relativeSeat);
            cannon.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90);
        }

        public void OnBtnAdd()
        {
            ChangeMultiple(1);
        }

        public void OnBtnSub()
        {
            ChangeMultiple(-1);
        }

        /// <summary>
        /// The next weapon up or down, going round from the best unlocked one to the table's
        /// lowest (Table.minMultiple, a weapon id) and back.
        /// </summary>
        void ChangeMultiple(int step)
        {
            if (player == null || player.userId != Me.userId || Game.table == null)
                return;
            int min = Math.Max(PlayerInfo.WeaponInfo.minWeaponId, Game.table.minMultiple);
            int max = Math.Max(min, player.maxWeapon.weaponId);
            int weaponId = player.curWeapon.weaponId + step;
            if (weaponId > max)
                weaponId = min;
            else if (weaponId < min)
                weaponId = max;
            if (weaponId != player.curWeapon.weaponId)
                NetSender.ChangeMultiple(weaponId);
        }
    }
}
