/*
 * Holds the static rating-popup state. Once placed in a scene, it waits three seconds, opens the
 * Android rating window from the "ui_rating" bundle and removes itself.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class Rating : WindowBase
    { 
        /// <summary>
        /// 捕获多少头稀有鱼弹出评价
        /// </summary>
        public enum Source
        {
            CatchCrocodile = 1, //鳄鱼
            CatchMermaid = 2, //美人鱼
            CatchTurtle = 3, //乌龟
            Lottery = 4, //彩券
            MiniGame = 5,    //小游戏
        }

        /// <summary>
        /// 来自哪里的评价
        /// </summary>
        public static Source source;

        /// <summary>
        /// 是否显示提示
        /// </summary>
        public static bool showMessageBox = false;

        void Start()
        {
            Invoke("PopupMainAndroid", 3);
        }

        void PopupMain()
        {    
                UIPopup.Load("ui_rating", "rating_main", false);
                Destroy(gameObject);
        }

        void PopupMainAndroid()
        {
            UIPopup.Load("ui_rating", "rating_main_android", false);
            Destroy(gameObject);
        }
    }
}
