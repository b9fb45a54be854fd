/*
 * Turns reward reports from catch, skill-explosion, laser and in-game drop events into on-screen
 * flights toward a seat or the boss score panel. Each handler unpacks a positional object[]
 * payload, finds the fish's view and UI position, then switches on each item id. It routes gold,
 * diamonds, items, laser weapons and crystals to the matching Drop method, or re-raises the reward
 * as another event. Only the local seat (Game.seatId) registers a pending property change with
 * HandlerPlayerProperty and hears a sound. Other seats get just the visual.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    public class GameEffectDrop : MonoBehaviour
    {
        // 复用服务器btProto.cmd协议结构
        public class CatchSuccessMsg
        {
            /// <summary>
            /// Holds the single reward entry that caused this message. OnEventCatchSuccess fills it
            /// only for the boss-box item ids it forwards as "game_drop_boss_bgn".
            /// </summary>
            public MsgCommonItem item;
            public int fishId; // 鱼ID
            public int fishResId;
            /// <summary>
            /// Copied unchanged from the catch event's arr[0].
            /// </summary>
            public int reason; // 捕获原因2=命中，3=爆炸
            public int seatId;
            public int weaponId; // 炮的ID
            public int evtId;
            public bool isRecovery; // 是否回收
            public Vector2 fishPos; // 鱼位置
        }
        /// <summary>
        /// Compared against Time.time in IsBossTime. At its initial 0, IsBossTime returns false,
        /// because Time.time is never negative.
        /// </summary>
        private int bossEndTime = 0;

        /// <summary>
        /// catch_success and big_monster_drop share one handler, so both payloads must match:
        /// reason at 0, seat at 1, fish id at 3, item list at 4, weapon at 5, recovery flag at 6
        /// and an optional box id at 7.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("catch_success", OnEventCatchSuccess);
            EventCenter.Listen("big_monster_drop", OnEventCatchSuccess);
            EventCenter.Listen("inner_skill_explode_fish", OnEventSkillExplode);
            EventCenter.Listen("inner_laser_hit_fish", OnEventLaserCatch);
            EventCenter.Listen("EVT_DROP_IN_GAME", OnEventDrop);
        }

        /// <summary>
        /// Each Ignore must pass the same delegate as its Listen in OnEnable. Otherwise a disabled
        /// object would keep receiving events.
        /// </summary>
        void OnDisable()
        {
            EventCenter.Ignore("catch_success", OnEventCatchSuccess);
            EventCenter.Ignore("big_monster_drop", OnEventCatchSuccess);
            EventCenter.Ignore("inner_skill_explode_fish", OnEventSkillExplode);
            EventCenter.Ignore("inner_laser_hit_fish", OnEventLaserCatch);
            EventCenter.Ignore("EVT_DROP_IN_GAME", OnEventDrop);
        }

        private bool IsBossTime()
        {
            return Time.time < bossEndTime;
        }
        /// <summary>
        /// Expects arr[0] to be a list of items and arr[1] a Vector2 point. Only the first item in
        /// the list is used, and that list must be non-empty. The drop always goes to the local
        /// seat with recovery on, so it flies to the local fire position.
        /// </summary>
        private void OnEventDrop(object[] arr)
        {
            // An empty array returns early. A one-element array would still fail on the arr[1]
            // read below.
            if (arr.Length == 0)
            {
                return;
            }
            int seatId = Game.seatId;
            List<MsgCommonItem> items = (List<MsgCommonItem>)arr[0];
            Vector2 pt = (Vector2)arr[1];
            MsgCommonItem first = items[0];
            int itemId = first.itemId;
            switch (itemId)
            {
                case 1: GameEffect.inst.GoldPieNodelay(Game.seatId, pt, first.itemCount, true, true, 0); break;
                case 2: DropDiamond(Game.seatId, first.itemCount, pt, true); break;
                // Any other item id gets one single-unit flight per count, each scattered by x in
                // [-100, 100] and y in [-60, 30]. For example, a count of 3 spawns three separate
                // flights.
                default:
                    for (int i = 0; i < first.itemCount; i++)
                    {
                        DropItem(seatId, first.itemId, 1, new Vector2(pt.x + UnityEngine.Random.Range(-100f, 100f), pt.y + UnityEngine.Random.Range(-60f, 30f)), true);
                    }
                    break;
            }
        }
        /// <summary>
        /// The order of the checks matters. A null item list or a fish view that no longer exists
        /// ends the handler before any other payload slot is read, so no drop shows for a fish
        /// already gone.
        /// </summary>
        void OnEventCatchSuccess(params object[] arr)
        {
            List<MsgCommonItem> dropItem = (List<MsgCommonItem>)arr[4];
            if (dropItem == null)
            {
                return;
            }

            int fishId = (int)arr[3];
            FishView fishView;
            // Single mode and multiplayer keep fish in different views. The same choice is made
            // again for the position below.
            if (Game.isSingleMode)
            {
                fishView = GameViewSingleMode.inst.GetFishByFishId(fishId);
            }
            else
            {
                fishView = GameView.inst.GetFishByFishId(fishId);
            }
            if (fishView == null)
            {
                return;
            }

            int reason = (int)arr[0];
            int seatId = (int)arr[1];
            int weaponId = (int)arr[5];
            bool isRecovery = (bool)arr[6];
            // The box id is optional. Payloads of seven elements or fewer default it to 0, and it
            // is passed through to gold effects and boss-box forwarding.
            int boxId = 0;
            if (arr.Length > 7)
            {
                boxId = (int)arr[7];
            }

            Vector2 fishPos;
            if (Game.isSingleMode)
            {
                fishPos = GameViewSingleMode.inst.GetFishPosUI(fishId);
            }
            else
            {
                fishPos = GameView.inst.GetFishPosUI(fishId);
            }
            // Fetched once for all items. Only the gold case reads it, so a gold drop needs
            // Config.GetFish to return a config for this resource id.
            Config.Fish config = Config.GetFish(fishView.fishResId);
            for (int i = 0, size = dropItem.Count; i < size; i++)
            {
                MsgCommonItem item = dropItem[i];
                switch (item.itemId)
                {
                    case 0: DropNum(seatId, fishPos, item.itemCount); break;
                    // Catch gold passes isPropertyChange true, so DropGold lets the final money
                    // effect apply the balance change.
                    case 1: DropGold(seatId, fishView.fishResId, fishId, fishPos, config.moneyEffect, item.itemCount, weaponId, true, isRecovery, boxId); break;
                    case 2: DropDiamond(seatId, item.itemCount, fishPos, isRecovery); break;
                    case 3101:  // 电磁炮
                    case 3102:  // 追踪炮
                    case 3103:  // 磁暴触碰型
                    case 3104:// 光能炸弹
                    case 3122: DropItem(seatId, item.itemId, (int)item.itemCount, fishPos, isRecovery); break;
                    case 3106:  // 电击钻头
                    case 3107:  // 电磁激光炮
                    case 3108:  // 电磁钻头
                    case 3109:  // 光能炸弹炮
                        // For fish resource 1510, these four laser weapons are skipped. continue
                        // moves to the next reward item, whereas break would only leave the
                        // switch.
                        if (fishView.fishResId == 1510)
                        {
                            continue;
                        }
                        DropLaser(seatId, item.itemId, (int)item.itemCount, fishPos, item.gain, isRecovery);
                        break;
                    case 3111:  // 金水晶
                    case 3112:  // 银水晶
                    case 3113:  // 铜水晶
                    case 3114: DropCrystal(seatId, item.itemId, (int)item.itemCount, fishPos, isRecovery); break;
                    // Ids 4, 5 and 7 play nothing here. They are re-raised as events for other
                    // listeners, and 5 and 7 narrow itemCount to int.
                    case 4: EventCenter.Trigger("drop_mini_card", seatId, fishPos, fishId, isRecovery); break;
                    case 5:
                        EventCenter.Trigger("arena_sync_score", seatId, (int)item.itemCount);
                        break;
                    case 7:
                        EventCenter.Trigger("arena_sync_bullet", seatId, (int)item.itemCount);
                        break;
                    case 3578:
                    case 3579:
                    case 3580:
                    case 3581:
                        // Boss-box rewards get no local effect. They are packed with the catch
                        // context into a CatchSuccessMsg and forwarded with boxId. Item ids not
                        // listed in this switch are ignored.
                        CatchSuccessMsg msg = new CatchSuccessMsg();
                        msg.fishId = fishId;
                        msg.fishResId = fishView.fishResId;
                        msg.seatId = seatId;
                        msg.reason = reason;
                        msg.weaponId = weaponId;
                        msg.isRecovery = isRecovery;
                        msg.fishPos = fishPos;
                        msg.item = item;
                        EventCenter.Trigger("game_drop_boss_bgn", msg, boxId);
                        break;
                    // 709幸运风暴奖励-
                    case 3726:
                    case 3727:
                    case 3728:
                    case 3729:
                    case 3730:
                    case 3731:
                    case 3732:
                        // This block builds the same message as the block above and raises the
                        // same event, for the second range of ids.
                        CatchSuccessMsg msg2 = new CatchSuccessMsg();
                        msg2.fishId = fishId;
                        msg2.fishResId = fishView.fishResId;
                        msg2.seatId = seatId;
                        msg2.reason = reason;
                        msg2.weaponId = weaponId;
                        msg2.isRecovery = isRecovery;
                        msg2.fishPos = fishPos;
                        msg2.item = item;
                        EventCenter.Trigger("game_drop_boss_bgn", msg2, boxId);
                        break;
                        // 709幸运风暴奖励-
                }
            }
        }
        /// <summary>
        /// Reads only GameView, not the single-mode view. Fish with a resource id above 1200 drop
        /// nothing here.
        /// </summary>
        void OnEventSkillExplode(params object[] arr)
        {
            int fishId = (int)arr[3];
            FishView fishView = GameView.inst.GetFishByFishId(fishId);
            if (fishView == null)
            {
                return;
            }
            if (fishView.fishResId > 1200)
            {
                return;
            }
            int reason = (int)arr[0];
            int seatId = (int)arr[1];
            // Goes through ToString and long.Parse rather than a cast, because unboxing needs the
            // exact boxed type. A boxed int cast straight to long would throw, while parsing
            // accepts either.
            long dropGold = long.Parse(arr[4].ToString());
            float dollarTime = (float)arr[5];
            int weaponId = (int)arr[6];
            // A null recovery slot defaults to true, which sends the gold to the seat's fire
            // position.
            bool isRecovery = (arr[7] == null) ? true : (bool)arr[7];
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
            Config.Fish config = Config.GetFish(fishView.fishResId);
            if (config != null)
            {
                // Passes isPropertyChange false and box id 0. Unlike the catch path, this gold
                // never applies the balance change through the effect.
                DropGold(seatId, fishView.fishResId, fishId, fishPos, config.moneyEffect, dropGold, weaponId, false, isRecovery, 0);
            }
        }
        /// <summary>
        /// Follows the same steps as OnEventCatchSuccess but always uses GameView. Every drop is
        /// forced to recovery, and gold never changes the balance. Ids 3122, the 3106–3109 laser
        /// weapons and the boss-box ids are ignored here.
        /// </summary>
        void OnEventLaserCatch(params object[] arr)
        {
            List<MsgCommonItem> dropItem = (List<MsgCommonItem>)arr[4];
            if (dropItem == null)
            {
                return;
            }

            int fishId = (int)arr[3];
            FishView fishView = GameView.inst.GetFishByFishId(fishId);
            if (fishView == null)
            {
                return;
            }

            int reason = (int)arr[0];
            int seatId = (int)arr[1];
            int weaponId = (int)arr[5];
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
            Config.Fish config = Config.GetFish(fishView.fishResId);
            for (int i = 0, size = dropItem.Count; i < size; i++)
            {
                MsgCommonItem item = dropItem[i];
                switch (item.itemId)
                {
                    case 0: DropNum(seatId, fishPos, item.itemCount); break;
                    case 1: DropGold(seatId, fishView.fishResId, fishId, fishPos, config.moneyEffect, item.itemCount, weaponId, false, true, 0); break;
                    case 2: DropDiamond(seatId, item.itemCount, fishPos, true); break;
                    case 3101: //电磁炮
                    case 3102: // 追踪炮
                    case 3103: // 磁暴触碰型
                    case 3104://光能炸弹
                        DropItem(seatId, item.itemId, (int)item.itemCount, fishPos, true); break;
                    case 3111:  // 金水晶
                    case 3112:  // 银水晶
                    case 3113:  // 铜水晶
                    case 3114: DropCrystal(seatId, item.itemId, (int)item.itemCount, fishPos, true); break;
                    case 4: EventCenter.Trigger("drop_mini_card", seatId, fishPos, fishId, true); break;
                    case 5:
                        EventCenter.Trigger("arena_sync_score", seatId, (int)item.itemCount);
                        break;
                    case 7:
                        EventCenter.Trigger("arena_sync_bullet", seatId, (int)item.itemCount);
                        break;

                }
            }
        }

        /// <summary>
        /// Plays one effect for each entry in moneyEffect, in array order, and each effect gets the
        /// full gold amount. An empty array plays nothing, and values outside 1–6 are skipped.
        /// </summary>
        public void DropGold(int seatId, int fishResId, int fishId, Vector2 fishPos, int[] moneyEffect, long gold, int weaponId, bool isPropertyChange, bool isRecovery, int boxId)
        {
            for (int i = 0, size = moneyEffect.Length; i < size; i++)
            {
                int money = moneyEffect[i];

                bool isNowPropertyChange = isPropertyChange;
                // Only entries equal to the last element keep isPropertyChange. For example, [1,
                // 3] runs GoldFly without the balance change, because 1 < 3, and GoldScroll with
                // it. [3, 3] would pass it to both.
                if (money < moneyEffect[size - 1]) // 确保最高级的材料特效飞行结束才加钱
                {
                    isNowPropertyChange = false;
                }
                switch (money)
                {
                    case 1: GameEffect.inst.GoldFly(seatId, fishResId, fishPos, gold, weaponId, isNowPropertyChange, isRecovery, boxId); break;
                    case 2: GameEffect.inst.GoldPie(seatId, fishPos, gold, isNowPropertyChange, isRecovery, boxId); break;
                    case 3: GameEffect.inst.GoldScroll(seatId, fishPos, fishId, fishResId, gold, isNowPropertyChange, isRecovery, boxId); break;
                    case 4: GameEffect.inst.GoldTurntable(seatId, fishPos, fishId, fishResId, gold, weaponId, isNowPropertyChange, isRecovery, boxId); break;
                    case 5: GameEffect.inst.FloatScroll(seatId, fishId, fishResId, fishPos, gold, boxId); break;
                    case 6: GameEffect.inst.FloatTurntable(seatId, fishId, fishResId, fishPos, gold, boxId); break;
                }
            }
        }
        /// <summary>
        /// Shows the amount as a number only. It registers no property event.
        /// </summary>
        private void DropNum(int seatId, Vector2 fishPos, long gold)
        {
            GameEffect.inst.GoldNum(seatId, fishPos, gold);
        }

        /// <summary>
        /// Loads a new flight prefab under this transform for each call. With isRecovery it flies
        /// to the fire position of the seat, converted to a relative seat, and otherwise to the
        /// boss score panel.
        /// </summary>
        private void DropDiamond(int seatId, long count, Vector2 fishPos, bool isRecovery)
        {
            GameEffectDiamondFly effect = Asset.LoadPrefab<GameEffectDiamondFly>(transform, "effect", "diamond_fly");
            effect.ptFrom = fishPos;
            effect.ptTo = isRecovery ? Position.GetFirePositionUI(Position.GetRelativeSeat(seatId)) : Position.GetBossScorePanelPositionUI();
            effect.seatId = seatId;
            effect.count = count;
            if (seatId == Game.seatId)
            {
                // The id returned for the local seat's pending diamond change is stored on the
                // effect. Other seats leave evtId at its default.
                int evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(2, count, 102);
                effect.evtId = evtId;
                Audio.PlayEffect("drop_diamond");
            }
        }

        /// <summary>
        /// Uses the same target rule as DropDiamond. For the local seat it registers a type-3
        /// property change keyed by itemId, but the returned id is not kept.
        /// </summary>
        private void DropItem(int seatId, int itemId, int itemCount, Vector2 fishPos, bool isRecovery)
        {
            GameEffectItemFly effect = Asset.LoadPrefab<GameEffectItemFly>(transform, "effect", "item_fly");
            effect.ptFrom = fishPos;
            effect.ptTo = isRecovery ? Position.GetFirePositionUI(Position.GetRelativeSeat(seatId)) : Position.GetBossScorePanelPositionUI();
            effect.seatId = seatId;
            effect.itemCount = itemCount;
            effect.itemId = itemId;
            if (seatId == Game.seatId)
            {
                // shark 鱼死亡投掷鱼雷时弹出获得提示
                if (itemId == 3122)
                {
                    // Item 3122 also opens a popup, but only for the local player.
                    UIPopup.Load("ui_activity_hunt_shark", "drop_torpedo");
                }
                HandlerPlayerProperty.inst.RegisterPropertyEvent(3, itemCount, itemId);
                Audio.PlayEffect("drop_item");
            }
        }

        /// <summary>
        /// The flight is handed to GameEffectDropLaser.Play. No property event is registered here,
        /// and only the local seat hears the sound.
        /// </summary>
        public void DropLaser(int seatId, int itemId, int itemCount, Vector2 fishPos, long gain, bool isRecovery)
        {
            GameEffectDropLaser effect = Asset.LoadPrefab<GameEffectDropLaser>(transform, "effect", "drop_laser");
            effect.Play(seatId, itemId, itemCount, fishPos, true);
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("drop_crystal");
            }
        }

        /// <summary>
        /// Follows the same steps as DropItem with the crystal prefab, including a type-3 property
        /// change for the local seat.
        /// </summary>
        private void DropCrystal(int seatId, int itemId, int itemCount, Vector2 fishPos, bool isRecovery)
        {
            GameEffectCrystalFly effect = Asset.LoadPrefab<GameEffectCrystalFly>(transform, "effect", "crystal_fly");
            effect.ptFrom = fishPos;
            effect.ptTo = isRecovery ? Position.GetFirePositionUI(Position.GetRelativeSeat(seatId)) : Position.GetBossScorePanelPositionUI();
            effect.seatId = seatId;
            effect.itemCount = itemCount;
            effect.itemId = itemId;
            if (seatId == Game.seatId)
            {
                HandlerPlayerProperty.inst.RegisterPropertyEvent(3, itemCount, itemId);
                Audio.PlayEffect("drop_crystal");
            }
        }

    }
}
