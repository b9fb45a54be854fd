/*
 * Runs the lobby's persistent panel. Start fills the name, VIP level, gold and conch texts from
 * player data and sends the lobby's opening network requests. The handlers registered in OnEnable
 * keep those texts, the head image, the menu list and position, and the lucky wheel title current.
 * When notice data is initialised, it builds and shows the first lobby popup through
 * LobbyPopNotice.Init then ShowNotice, either right away or after a one-time intro movie closes.
 * The public methods are button handlers that open popups or shop windows and report BI ids.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    /// <summary>
    /// 主界面 常驻的UI的主逻辑脚本
    /// </summary>
    public class LobbyUI : MonoBehaviour
    {
        public Image head;
        public TextMeshProUGUI textName;
        public TextMeshProUGUI textVIP;
        public TextMeshProUGUI textGold;
        public TextMeshProUGUI textConch;
        public LobbyMenu menu;
        public bool isShowMenu = false;     // 显示更多

        public GameObject luckyWheelTitle;

        public Image forgeTip;
        public GameRedDot noticeMail;
        public GameRedDot noticeCheckIn;
        public GameRedDot noticeMenu;
        public GameRedDot noticeActivity;

        /// <summary>
        /// Set when the intro movie popup starts playing.
        /// </summary>
        public static bool hasPrepareVideo = false;
        static bool showVideoState = true;

        void Start()
        {
            textName.text = Me.name;
            // Appending an empty string turns the VIP number into text.
            textVIP.text = Me.vipLevel + "";

            long gold = HandlerPlayerProperty.inst.gold;
            long conch = HandlerPlayerProperty.inst.conch;
            textGold.text = Utils.MoneyFormat(gold);
            textConch.text = Utils.MoneyFormat(conch);

            NetSender.SendLoginBenefit();

            NoticeFlapData.inst.isInitFlap = true;

            // Applies the current head image once; the user_chg_purl listener covers only later
            // changes.
            OnEventUserChgPurl();

            //锻造推荐提示
            if (Me.weaponId == 2136 || Weapon.inst.isShowForgeGuide)
            {
                Weapon.inst.isShowForgeGuide = false;
                forgeTip.gameObject.RunAction(GAction.Sequence(
                    GAction.Show(),
                    GAction.DelayTime(3),
                    GAction.RemoveSelf()
                    ));
            }

            NetMonitor.Inst.CheckState();
            NetSender.UpdateNotify();

            //请求更多菜单
            NetSender.GetMenuList();
            // Binds the menu and activity red dots to their named dot keys.
            noticeMenu.SetDotName("lobby_menu");
            noticeActivity.SetDotName("activity_fish");

            ChannelUtil.Instance.BeginReport();

            NetSender.SendNewShopData();
            // Applies the lucky wheel state once; the lucky_wheel_state_change handler keeps it
            // current afterwards.
            if (ActivityLuckyWheelModel.isActivityOpen)
            {
                luckyWheelTitle.SetActive(true);
            }
            else
            {
                luckyWheelTitle.SetActive(false);
            }
        }

        void OnEnable()
        {
            //清除缓存跨服务器的对战列表
            NetSender.SendMsgMatchList();
            EventCenter.Listen("user_chg_purl", OnEventUserChgPurl);
            EventCenter.Listen("gold_info_change", OnEventGoldChange);
            EventCenter.Listen("conch_info_chg", OnEventConchChange);
            EventCenter.Listen("popup_mail_view", OnEvtPopupMailView);
            EventCenter.Listen("login_out_ret", OnSDKLogout);
            EventCenter.Listen("user_chg_name", OnEvtChangeName);
            EventCenter.Listen("user_info", OnEvtUserInfo);
            EventCenter.Listen("lobby_menu_list", OnEvtMenuList);
            EventCenter.Listen("evt_notice_init", OnReciveNoticeInit);
            EventCenter.Listen("socket_connect_success", OnSocketConnectSuccess);
            EventCenter.Listen("lucky_wheel_state_change", OnEventLuckyWheelStateChange);
            EventCenter.Listen("device_orientation",OnEventDeviceOrientation);
            // Called directly so the menu is placed for the current orientation before any
            // orientation event arrives.
            OnEventDeviceOrientation();
        }

        void OnDisable()
        {
            // Clearing the VIP message stops a later LobbyPopNotice.Init from showing it again.
            LobbyPopNotice.inst.isShowVipAddStr = "";
            // Each of the twelve listeners added in OnEnable is removed here.
            EventCenter.Ignore("user_chg_purl", OnEventUserChgPurl);
            EventCenter.Ignore("gold_info_change", OnEventGoldChange);
            EventCenter.Ignore("conch_info_chg", OnEventConchChange);
            EventCenter.Ignore("popup_mail_view", OnEvtPopupMailView);
            EventCenter.Ignore("login_out_ret", OnSDKLogout);
            EventCenter.Ignore("lobby_menu_list", OnEvtMenuList);
            EventCenter.Ignore("user_chg_name", OnEvtChangeName);
            EventCenter.Ignore("user_info", OnEvtUserInfo);
            EventCenter.Ignore("evt_notice_init", OnReciveNoticeInit);
            EventCenter.Ignore("socket_connect_success", OnSocketConnectSuccess);
            EventCenter.Ignore("lucky_wheel_state_change", OnEventLuckyWheelStateChange);
            EventCenter.Ignore("device_orientation", OnEventDeviceOrientation);
        }

        /// <summary>
        /// The intro movie plays only when Sign.showStartVideo is set, the PlayerPrefs key named by
        /// Sign.showVideoName is still 0 and exp is non-zero. Otherwise the popup queue is built
        /// and its first entry shown at once.
        /// </summary>
        void OnReciveNoticeInit(params object[] arr)
        {
            if(Sign.showStartVideo 
                && PlayerPrefs.GetInt(Sign.showVideoName,0) == 0
                && Me.exp != 0)
            {
                var ui = UIPopup.Load<PlayMoviePopup>("ui_lobby", "play_movie_popup");
                // When the movie ends, the popup scales back down to 0.1. The popup queue is then
                // built and shown, and the PlayerPrefs key is set and saved so the movie is
                // skipped on later runs. Last, the popup removes itself.
                ui.finishMovie = ()=>
                {
                    ui.gameObject.RunAction(
                        GAction.Sequence(
                        GAction.ScaleTo(0.2f, 0.1f, 0.1f, 0.1f),
                        GAction.CallFunc(()=> {
                            LobbyPopNotice.inst.Init();
                            LobbyPopNotice.inst.ShowNotice();
                            PlayerPrefs.SetInt(Sign.showVideoName, 1);
                            PlayerPrefs.Save();
                            }),
                        GAction.RemoveSelf()));
                };

                // Starts at a tenth of full size; the action below waits 0.3, reveals the mask and
                // background, then scales the popup to full size.
                ui.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                hasPrepareVideo = true;
                ui.PlayFunc();

                ui.gameObject.RunAction(
                        GAction.Sequence(
                        GAction.DelayTime(0.3f),
                        GAction.CallFunc(()=> { ui.transform.Find("mask").gameObject.SetActive(true);
                        ui.transform.Find("anchor/side/img_bg").gameObject.SetActive(true);
                        }),
                        GAction.ScaleTo(0.2f, 1f, 1f, 1f)));
            }
            else
            {
                LobbyPopNotice.inst.Init();
                LobbyPopNotice.inst.ShowNotice();
            }
        }

        void OnSocketConnectSuccess(params object[] arr)
        {
            // Resends the Ballinko heat request only when the reconnect flag is set, and passes
            // that flag along.
            if(Ballinko.inst.isSocketReconnect)
            {
                NetSender.SendBallInkoHeatProInfo(Ballinko.inst.isSocketReconnect);
            }
        }

        void OnEventLuckyWheelStateChange(params object[] arr)
        {
            if (ActivityLuckyWheelModel.isActivityOpen)
            {
                luckyWheelTitle.SetActive(true);
            }
            else
            {
                luckyWheelTitle.SetActive(false);
            }
        }

        void OnEventDeviceOrientation(params object[] arr)
        {
            // Places the menu at UI.leftSpace on every orientation event.
            menu.GetComponent<RectTransform>().anchoredPosition = new Vector2(UI.leftSpace, 0);
        }

        /// <summary>
        /// A logout from the SDK forces a local logout, then asks the SDK to exit through
        /// GotoLogin.
        /// </summary>
        void OnSDKLogout(params object[] a)
        {
            Me.ForceLogout();
            GotoLogin();
        }

        void OnEvtChangeName(params object[] arr)
        {
            textName.text = Me.name;
        }

        void OnEvtUserInfo(params object[] arr)
        {
            textVIP.text = Me.vipLevel + "";
        }

        void OnEvtMenuList(params object[] arr)
        {
            Debug.Log("XXXXXXXXXXXXX=LobbyUI EVENT and InitList = " + gameObject.name);
            menu.InitList();
        }

        public void OnBtnQuickStart()
        {
            Logic.EnterRoom();
        }

        public void OnBtnBack()
        {
            // The box gets GotoLogin as its first callback; CleanOldResource runs as soon as the
            // box is shown, before any answer.
            MessageBox.Inst.Show(GotoLogin, null, Config.Str("string_tuichuyouxi1"));
            Res.CleanOldResource();
        }

        void GotoLogin()
        {
            Framework4Unity.Instance.sdkInterface.sdkExit("plugin");
        }

        public void OnBtnHead()
        {
            UIPopup.Load("ui_lobby", "user_info");
        }

        public void OnBtnPack()
        {
            UIPopup.Load("ui_bag", "bag");
            BI.Inst.ReportBi(120093);
        }

        public void OnBtnMedal()
        {
            UIPopup.Load("ui_huanqu_shop", "huanqu_shop");
            BI.Inst.ReportBi(120091);
        }

        public void OnBtnMemberWeek()
        {
            UIPopup.Load("ui_lobby", "member_week");
        }

        public void OnBtnShare()
        {
            UIPopup.Load("ui_lobby", "share");
        }

        void OnEventUserChgPurl(params object[] arr)
        {
            Utils.SetHeadSprite(Me.headUrl, head);

        }

        void OnEvtPopupMailView(object[] arr)
        {
            UIPopup.Load("ui_lobby", "mail");
        }

        public void OnBtnGun()
        {
            // Sets Equip.showForge and requests the battery upgrade info; no popup is opened here.
            Equip.showForge = true;
            NetSender.SendFishMsg("game", "get_new_battery_upgarde_info");
            BI.Inst.ReportBi(120094);
        }

        public void OnBtnGold()
        {
            Shop.ShowWindow("gift", true);
            BI.Inst.ReportBi(120071);
        }

        public void OnBtnLuckyWheel()
        {
            Shop.ShowWindow("chip", true);
        }

        public void OnBtnConch()
        {
            if (GameNotify.Inst.GetNotifyShopGift())
            {
                Shop.ShowWindow("gift", true);
                BI.Inst.ReportBi(120071);
            }
            else
            {
                Shop.ShowWindow("gift", true);
                BI.Inst.ReportBi(120071);
            }
        }

        /// <summary>
        /// Gold is read from HandlerPlayerProperty, not from the event arguments.
        /// </summary>
        public void OnEventGoldChange(params object[] arr)
        {
            long gold = HandlerPlayerProperty.inst.gold;
            textGold.text = Utils.MoneyFormat(gold);
        }

        public void OnEventConchChange(params object[] arr)
        {
            // Conch is read from HandlerPlayerProperty in the same way, ignoring the event
            // arguments.
            long conch = HandlerPlayerProperty.inst.conch;
            textConch.text = Utils.MoneyFormat(conch);
        }

        /// <summary>
        /// Toggles the left menu. While it is open its red dot is hidden, and on closing the dot
        /// goes back to its default visibility. The new state is broadcast through
        /// evt_show_lobby_left_menu.
        /// </summary>
        public void OnBtnMenu()
        {
            isShowMenu = !isShowMenu;
            menu.ShowMenu(isShowMenu);
            if (isShowMenu)
            {
                noticeMenu.SetDotVisible(false);
                EventCenter.Trigger("evt_show_lobby_left_menu", true);
            }
            else
            {
                noticeMenu.SetDotVisibleDefault();
                EventCenter.Trigger("evt_show_lobby_left_menu", false);
            }
        }

        public void OnBtnAuthentication()
        {
            UIPopup.Load("ui_login", "authentication");
        }
    }
}
