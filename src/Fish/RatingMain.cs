/*
 * Rating prompt that reports its source when it opens. It then either rates through the SDK and
 * tells the server (type 1), or hands over to the suggestion window.
 */
using UnityEngine;

namespace Fish
{
    public class RatingMain : WindowBase
    {
        void Start()
        {
            BI.Inst.ReportBi(120101, "proj_source", Rating.source); 
            // Cleared after reporting so that a later prompt does not reuse this source.
            Rating.source = default(Rating.Source);
        }

        /// <summary>
        /// 评分按钮点击事件
        /// </summary>
        public void OnBtnRating()
        {
            Framework4Unity.Instance.sdkInterface.RatePraise();
            NetSender.SendFishMsg("game", "five_star_praise", 
                "type", 1);
            BI.Inst.ReportBi(120102);
            CloseWindow();
        }

        /// <summary>
        /// 吐槽按钮点击事件
        /// </summary>
        public void OnBtnSuggest()
        {
            UIPopup.Load("ui_rating", "rating_suggest", false);
            BI.Inst.ReportBi(120103);
            CloseWindow();
        }
    }
}
