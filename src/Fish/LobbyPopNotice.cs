/*
 * Holds a session-wide queue of lobby popups. Init clears the queue and refills it in a fixed
 * order from login restrictions, sign-in, gift, membership, dole and notice state. Each ShowNotice
 * call acts only on the head entry, opening its popup or sending its request and usually removing
 * it, so the next call reaches the following one. Instance flags are one-shot guards that stop a
 * popup from being queued again by later Init calls until Release resets them. InitGameData
 * supplies the first-fish and auto-notice flags that several conditions read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class LobbyPopNotice
    {
        /// <summary>
        /// Shared instance; pops is static, so the queue is shared no matter which instance is
        /// used.
        /// </summary>
        public static LobbyPopNotice inst = new LobbyPopNotice();
        /// <summary>
        /// Popup keys in queue order; ShowNotice reads only index 0.
        /// </summary>
        private static List<string> pops = new List<string>();

        /// <summary>
        /// Static flag taken from game data id 9999 and reset by Release; it gates the
        /// certification and notice entries.
        /// </summary>
        public static bool isFirstFish = false;
        /// <summary>
        /// Stops the three-day gift from being queued a second time until Release.
        /// </summary>
        private bool isThreeDayGiftPoped = false;
        /// <summary>
        /// One-shot guard for the daily sign entry, reset by Release.
        /// </summary>
        private bool isPop = true;
        /// <summary>
        /// One-shot guard for the festival check-in entry, reset by Release.
        /// </summary>
        private bool isFestivalCheckinCanPoped = true;
        public bool autoHallNotice; // 自动弹出公告
        /// <summary>
        /// Shown as a message box during Init when not empty; LobbyUI clears it in OnDisable.
        /// </summary>
        public string isShowVipAddStr = "";
        /// <summary>
        /// Cleared once the flap_face activity sync succeeds, which stops Init from queuing
        /// flap_face again.
        /// </summary>
        public bool isFirstFlap = true;

        /// <summary>
        /// Restores every instance flag and isFirstFish to their starting values so the one-shot
        /// popups can queue again; the queue itself is cleared by Init.
        /// </summary>
        public void Release()
        {
            isFirstFish = false;
            isPop = true;
            isThreeDayGiftPoped = false;
            isFestivalCheckinCanPoped = true;
            autoHallNotice = false;
            isShowVipAddStr = "";
            isFirstFlap = true;
        }

        public void InitGameData(MsgGameData msg)
        {
            // Game data for any other id is ignored.
            if (msg.gameId == 9999)
            {
                isFirstFish = msg.gdata.fishFirst != 0;
                autoHallNotice = msg.gdata.autoHallNotice != 0;
            }
        }

        public void Init()
        {
            Debug.Log(" Init LobbyPopNotice");
            // Init rebuilds the queue from scratch, so entries not yet shown from an earlier call
            // are dropped.
            pops.Clear();

            // Code 30003 queues only certification, and 30004 or 30005 only auth_limit; both
            // return early, which also skips the later updates to isShowLobbyFirst and the guards.
            if (Certificate.inst.loginLimitCode == 30003)
            {
                pops.Add("certification");
                return;
            }
            else if (Certificate.inst.loginLimitCode == 30004 || Certificate.inst.loginLimitCode == 30005)
            {
                pops.Add("auth_limit");
                return;
            }

            // First entry on the normal path, so the first ShowNotice after Init sends the
            // Ballinko heat request rather than opening a popup.
            pops.Add("ballinko_heat_pro");

            //vip+1
            if (inst.isShowVipAddStr != "")
            {
                MessageBox.Inst.Show(inst.isShowVipAddStr);
            }

            //节日签到
            if (Sign.canSign && Me.exp != 0 && isFestivalCheckinCanPoped && Sign.festivalCheckIn)
            {
                isFestivalCheckinCanPoped = false;
                pops.Add("festivalCheckIn");
            }

            // Queued for an uncertified first-fish player, or when isShowLobbyFirst is set. The
            // zero-exp step further down sets that flag, so its effect appears on a later Init.
            if (((Me.exp != 0 && Certificate.inst.isCertification == false && isFirstFish) || Certificate.inst.isShowLobbyFirst))
                pops.Add("certification");

            if (isFirstFish && Me.exp != 0 && autoHallNotice)
                pops.Add("notice");

            if (ThreeDayGiftModel.inst.canShow && isThreeDayGiftPoped == false && Me.exp != 0 && !ThreeDayGiftModel.inst.isRewardGeted)
            {
                isThreeDayGiftPoped = true;
                pops.Add("3day_gift");
            }

            if (Sign.canSign && isPop && Me.exp != 0)
            {
                isPop = false;
                pops.Add("sign");
            }

            if (Me.monthMemCanCheckin && Me.exp != 0)
            {
                pops.Add("member_reward");
            }

            // Resetting showType consumes it, so each positive value queues dole once.
            if (DoleData.inst.showType > 0)
            {
                DoleData.inst.showType = 0;
                pops.Add("dole");
            }

            if(Me.exp == 0 && !Certificate.inst.isCertification)
            {
                Certificate.inst.isShowLobbyFirst = true;
            }

            // FlapUserId becomes the current user once the flap popup is shown, which also keeps
            // this entry out of later queues.
            if(NoticeFlapData.inst.FlapUserId != Me.userId &&
                NoticeFlapData.inst.needFlapFace &&
                Me.exp != 0 && isFirstFlap)
            {
                pops.Add("flap_face");
            }
        }

        /// <summary>
        /// Handles one entry per call. Each case opens its UI or sends its request and removes its
        /// key, so the caller must call again to reach the next entry.
        /// </summary>
        public void ShowNotice()
        {
            if (pops.Count > 0)
            {
                string pop = pops[0];

                switch (pop)
                {
                    case "notice":
                        UIPopup.Load("ui_lobby", "notice");
                        pops.Remove("notice");  // 会话期只弹出一次
                        break;
                    case "sign":
                        NetSender.SignInInfo();
                        pops.Remove("sign");
                        break;
                    case "member_reward":
                        if (Me.monthMemCanCheckin)
                        {
                            UIPopup.Load("ui_shop", "member_reward");
                            pops.Remove("member_reward");
                        }
                        break;
                    case "certification":
                        // Clearing isShowLobbyFirst stops Init from queuing certification again on
                        // that ground.
                        EventCenter.Trigger("certification_open", 0);
                        Certificate.inst.isShowLobbyFirst = false;
                        pops.Remove("certification");
                        break;
                    case "dole":
                        UIPopup.Load("ui_dole", "dole_main", true);
                        pops.Remove("dole");
                        break;
                    case "auth_limit":
                        {
                            var ui = UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1");
                            if (ui != null)
                            {
                                ui.ShowAdultLimit();
                            }
                            break;
                        }
                    case "3day_gift":
                        UIPopup.Load("ui_lobby", "3day_gift");
                        pops.Remove("3day_gift");
                        break;
                    case "flap_face":
                        {
                            // Returns without removing the key when the flap data already belongs
                            // to this user, a game is playing or there are no notices; the entry
                            // stays at the head for a later call.
                            if(NoticeFlapData.inst.FlapUserId == Me.userId 
                                || Game.playing
                                || NoticeFlapData.inst.noticeCount == 0)
                                return;
                            // The activity group is synced first, with an empty progress callback.
                            // Only on success is the user recorded, the flag cleared, the activity
                            // event raised with two null arguments and the key removed; a failed
                            // sync leaves the key in place.
                            Res.SyncGroups(delegate (float p)
                            {
                            }, delegate (bool success)
                            {
                                if(success)
                                {
                                    NoticeFlapData.inst.FlapUserId = Me.userId;
                                    isFirstFlap = false;
                                    EventCenter.Trigger("evt_show_activity", new object[2]);
                                    pops.Remove("flap_face");
                                }
                            }, "activity");
                        }
                        break;
                    case "festivalCheckIn":
                        UIPopup.Load("ui_festival_checkin", "festival_main");
                        pops.Remove("festivalCheckIn");
                        break;
                    case "ballinko_heat":
                        NetSender.SendBallInkoHeatInfo();
                        pops.Remove("ballinko_heat");
                        break;
                    case "ballinko_heat_pro":
                        NetSender.SendBallInkoHeatProInfo();
                        pops.Remove("ballinko_heat_pro");
                        break;
                }
            }
        }
    }
}
