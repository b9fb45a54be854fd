/*
 * Entry button for the magic box activity. A click requests magic info and announces the open. The
 * reward-list event syncs the activity resource group and, on success, opens and initialises the
 * magic box popup. The refresh event re-requests the info, and the finish event hides the button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MagicBoxButton : MonoBehaviour {
        void OnEnable()
        {
            EventCenter.Listen("MAGIC_REWARDS_LIST", OnRecieveRewardListInfo);
            EventCenter.Listen("MAGIC_UI_REFRESH", UpdateMagicBaseInfo);
            EventCenter.Listen("MAGIC_FINISH", FinshActivityCloseBtn);

        }
        void OnDisable()
        {
            EventCenter.Ignore("MAGIC_REWARDS_LIST", OnRecieveRewardListInfo);
            EventCenter.Ignore("MAGIC_UI_REFRESH", UpdateMagicBaseInfo);
            EventCenter.Ignore("MAGIC_FINISH", FinshActivityCloseBtn);
        }

        void UpdateMagicBaseInfo(params object[] arr)
        {
            NetSender.RequestMagicInfo();
        }

        void OnRecieveRewardListInfo(params object[] arr)
        {
            // Progress reports are ignored, and the popup loads only when the sync reports
            // success.
            Res.SyncGroups(delegate (float p){
            }, delegate(bool success){
                if (success) {
                    GameObject o = UIPopup.Load("ui_activity_magic_box", "activity_magicbox");
                    if (o)
                    {
                        o.GetComponent<ActivityMagicBox>().InitMaigc();
                    }
                }
            }, new string[] { "activity" });
        }

        void FinshActivityCloseBtn(params object[] arr)
        {
            // Hiding the object runs OnDisable, so the button stops listening until it is enabled
            // again.
            gameObject.SetActive(false);
        }

        public void OnBtnClick()
        {
            NetSender.RequestMagicInfo();
            EventCenter.Trigger("MAGIC_CLICK_OPEN");
        }
    }
}
