/*
 * The share button sends a share request and a report under the same share key. Start downloads a
 * fixed share image from a remote address.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Fish
{
    public class ActivityShare : MonoBehaviour {

        // 分享按钮
        public void OnBtnShare() {
            NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[0], 0);
            NetSender.ReportNotify("wx_share_3d_activity");
        }

        void Start () {
            Utils.HttpImgPngToNative("https://cdn.example/u3d/web/share/fish_share.jpg");
        }
    }
}
