/*
 * Rating prompt whose reward depends on the player leaving the app. The rating button stamps the
 * time, sets CutToBack and requests a URL from the server. When the app returns to the foreground,
 * OnApplicationPause checks how long it was away and either claims the reward or shows a reminder.
 * The suggest button opens the SDK help view instead.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class RatingMainAndroid : WindowBase
    {
        /// <summary>
        /// 切换前后台判定
        /// </summary>
        private bool CutToBack = false;

        /// <summary>
        /// 评价开始的时间
        /// </summary>
        private System.DateTime startTime;

        void Start()
        {
            Rating.source = default(Rating.Source);
        }

        /// <summary>
        /// 评分按钮点击事件
        /// </summary>
        public void OnBtnRating()
        {
            startTime = System.DateTime.Now;
            CutToBack = true;
            NetSender.SendFishMsg("game", "get_tu_cao_url");
            BI.Inst.ReportBi(120102);
        }

        /// <summary>
        /// 吐槽按钮点击事件
        /// </summary>
        public void OnBtnSuggest()
        {
            ShowHelp();
            BI.Inst.ReportBi(120103);
            CloseWindow();
        }     

        /// <summary>
        /// 点击关闭按钮调用该方法进行关闭窗口
        /// </summary>
        public void BtnClose()
        {
            BI.Inst.ReportBi(120104);
            Destroy(gameObject);
        }

        private void OnApplicationPause(bool paused)
        { 
            // Acts only on a resume after OnBtnRating. CutToBack is cleared first, so a second
            // resume does nothing.
            if (!paused&&!paused&&CutToBack)
            {
                CutToBack = false;             
                System.DateTime end = System.DateTime.Now;
                // Needs more than five whole seconds away: an absence of 5.9 s gives 5, which only
                // shows the reminder.
                if(GetSubSeconds(startTime, end)>5)
                {
                    NetSender.SendFishMsg("game", "reward_tu_cao");
                    BI.Inst.ReportBi(120105);
                    CloseWindow();
                }
                else
                {
                    MessageBox.Inst.Show("需要完成评分才能领奖哦！");
                }
            } 
        }

        /// <summary>
        /// 计算时差
        /// </summary>
        /// <param name="startTimer"></param>
        /// <param name="endTimer"></param>
        /// <returns></returns>
        private int GetSubSeconds(System.DateTime startTimer, System.DateTime endTimer)
        {
            // Both timestamps become tick spans. Duration keeps the difference non-negative, and
            // the cast truncates the fraction.
            System.TimeSpan start = new System.TimeSpan(startTimer.Ticks);
            System.TimeSpan end = new System.TimeSpan(endTimer.Ticks);
            int num = (int)end.Subtract(start).Duration().TotalSeconds;//num就是时间差（单位：秒）
            return num;
        }


        private void ShowHelp()
        {
            // && binds tighter than ||, so "1" goes to any positive super_vip, or to super_vip -1
            // with vipLevel 3 or more; every other player gets "0".
            if (Me.super_vip > 0 || Me.super_vip == -1 && Me.vipLevel >= 3)
            {
                Framework4Unity.Instance.sdkInterface.ShowElva("1", Me.vipLevel);
            }
            else
            {
                Framework4Unity.Instance.sdkInterface.ShowElva("0", Me.vipLevel);
            }
        }
    }
}
