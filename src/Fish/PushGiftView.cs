/*
 * Panel for the push-notification gift, with a get button, a settings button and a hint text.
 * Start wires the buttons and asks the model to refresh gift info. The update event and regaining
 * application focus both redraw the button. Both the redraw and the get button do nothing while
 * the model holds a server error code.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class PushGiftView : MonoBehaviour
    {
        public Button GetButton;
        public Button SettingBtn;
        public Text TxtHint;

        // Use this for initialization
        void Start()
        {
            GetButton.onClick.AddListener(OnClickGetButton);
            SettingBtn.onClick.AddListener(OnClickSettingButton);
            ActivityPushGiftModel.inst.SendUpdateGiftInfoMessage();
        }

        void OnEnable()
        {
            EventCenter.Listen("evt_push_gift_update", OnHandlePushGiftUpdateEvent);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_push_gift_update", OnHandlePushGiftUpdateEvent);
        }

        void OnApplicationFocus(bool focus)
        {
            if (focus)
            {
                RefreshView();
            }
        }

        void OnHandlePushGiftUpdateEvent(object[] arr)
        {
            RefreshView();
        }

        void OnClickGetButton()
        {
            if (ActivityPushGiftModel.inst.ErrorCode != ActivityPushGiftModel.ServerErrorCode.NONE)
            {
                return;
            }

            // With notifications on, an already claimed reward only shows a tip; otherwise the
            // claim request is sent.
            if (ActivityPushGiftModel.inst.IsEnableNotification())
            {
                if (ActivityPushGiftModel.inst.IsGetReward())
                {
                    // Fixed text saying the reward has already been claimed this week.
                    string tip = "您本周已经领取过奖励";
                    MessageTip.Inst.Show(tip, 2);
                }
                else
                {
                    ActivityPushGiftModel.inst.SendGetGiftMessage();
                }
            }
            else
            {
                // Fixed text saying push notifications are off and asking whether to open
                // settings. Confirm opens the notification view, and cancel only sends a BI
                // report.
                string confirmTxt = "尚未开启推送通知，是否前往设置";
                MessageCallback onConfirm = delegate () {
                    ActivityPushGiftModel.inst.OpenMobileNotificationView();
                };
                MessageCallback onCancel = delegate () {
                    Fish.BI.Inst.ReportBi(120230);
                };
                MessageBox.Inst.Show(onConfirm, onCancel, confirmTxt);
            }
        }

        void OnClickSettingButton()
        {
            UIPopup.Load("ui_activity_push_gift", "push_setting", true);
        }

        void RefreshView()
        {
            if (ActivityPushGiftModel.inst.ErrorCode != ActivityPushGiftModel.ServerErrorCode.NONE)
            {
                return;
            }

            // An unclaimed reward shows a yellow button and a normal hint, and a claimed one shows
            // a grey button and a grey hint. The button stays clickable either way, because the
            // click handler repeats the claimed check.
            bool bCanGet = !ActivityPushGiftModel.inst.IsGetReward();
            Image img = GetButton.GetComponent<Image>();

            if (bCanGet)
            {
                Utils.SetNormal(TxtHint);
                img.sprite = Asset.LoadSprite("atlas_activity_push_gift", "activity_push_gift_btn_yellow");
            }
            else
            {
                Utils.SetGray(TxtHint);
                img.sprite = Asset.LoadSprite("atlas_activity_push_gift", "activity_push_gift_btngrey");
            }
        }
    }
}
