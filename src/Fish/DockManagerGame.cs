/*
 * Attaches the in-game set of dock components to this object, picks the optional ones from the
 * chat flag and the newbie flag, then hands off to the base dock manager and the free-guide
 * system. Init and Release are paired: Release removes the same two menu listeners and releases
 * FreeGuideMgr before calling the base. The menu show and hide events toggle the first leftNext
 * slot under the same room and seat condition, so the two handlers mirror each other.
 */
using UnityEngine;

namespace Fish
{
    public class DockManagerGame : DockManager
    {
        protected override void Init()
        {
            gameObject.AddComponent<DockGameUIMenu>();
            gameObject.AddComponent<DockCert>();
            gameObject.AddComponent<DockDole>();
            gameObject.AddComponent<DockGameUIFury>();
            gameObject.AddComponent<DockGameUISummon>();
            if (Me.showChat)
            {
                gameObject.AddComponent<DockGameUIChat>();
            }
            gameObject.AddComponent<DockGameUILock>();
            gameObject.AddComponent<DockGameUIFreeze>();
            gameObject.AddComponent<DockGameUIWeaponUpgrade>();
            gameObject.AddComponent<DockGameUIForge>();
            gameObject.AddComponent<DockGameUIShop>();
            gameObject.AddComponent<DockGameUIMiniGame>();
            gameObject.AddComponent<DockOnlineGift>();
            gameObject.AddComponent<DockFreeNewbieTask>();
            gameObject.AddComponent<DockGameUILottery>();
            // Newbie players get the free-gift, free-achievement, free-auto-fire and season docks,
            // while everyone else gets the monster, auto, pearl and achievement docks; a player
            // never gets both sets.
            if (Game.isNewbiePlayer)
            {
                gameObject.AddComponent<DockFreeMoneyGift>();
                gameObject.AddComponent<DockFreePearlGift>();
                gameObject.AddComponent<DockFreeAchievement>();
                gameObject.AddComponent<DockFreeAutoFire>();
                gameObject.AddComponent<DockFreeSeason>();
            }
            else
            {
                gameObject.AddComponent<DockMonster>();
                gameObject.AddComponent<DockGameUIAuto>();
                gameObject.AddComponent<DockPearlGift>();
                gameObject.AddComponent<DockPearlBankrupt>();
                gameObject.AddComponent<DockGameUIAchievement>();
            }

            EventCenter.Listen("show_game_ui_menu", OnEventShowMenu);
            EventCenter.Listen("hide_game_ui_menu", OnEventHideMenu);

            // All dock components are attached and both menu listeners are registered before
            // base.Init runs. The guide manager starts and evt_dock_initialize is posted only
            // after it.
            base.Init();

            FreeGuideMgr.inst.Initialize();
            gameObject.AddComponent<FreeGuideHintMgr>();

            EventCenter.Post("evt_dock_initialize");
        }
        protected override void Release()
        {
            EventCenter.Ignore("show_game_ui_menu", OnEventShowMenu);
            EventCenter.Ignore("hide_game_ui_menu", OnEventHideMenu);

            FreeGuideMgr.inst.Release();

            base.Release();
        }

        private void OnEventShowMenu(params object[] arr)
        {
            // The slot is hidden only when the room id is below 280100000 or the seat is 2 or 4.
            // For example, room 280100005 at seat 1 leaves the slot as it is.
            if (Game.roomId < 280100000 || Game.seatId == 2 || Game.seatId == 4)
            {
                leftNext[0].gameObject.SetActive(false);
            }
        }

        private void OnEventHideMenu(params object[] arr)
        {
            if (Game.roomId < 280100000 || Game.seatId == 2 || Game.seatId == 4)
            {
                leftNext[0].gameObject.SetActive(true);
            }
        }
    }
}
