/*
 * Shows one seat's arena score and bullet count next to that seat on screen. Init binds the
 * player, converts the seat id with Position.GetRelativeSeat and seeds both numbers. After that,
 * sync events overwrite the values for the matching seat, while fire broadcasts subtract one
 * bullet locally. The handlers read playerInfo.seatId, so Init must run before any of these events
 * arrive.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 快速赛
    /// 可视化数据 改为UI 
    /// </summary>
    public class ArenaPlayerProperties : MonoBehaviour
    {
        public Text Text_Score;

        public Text Text_Bullet;
        
        //玩家属性数据
        private PlayerInfo playerInfo;
        private int relativeSeat;
        private Vector2 panelPos;
        public int curBullet;
        public int curScore;
        void OnEnable()
        {
            EventCenter.Listen("arena_sync_score", OnEventSyncScore);
            EventCenter.Listen("arena_sync_bullet", OnEventSyncBullet);
            EventCenter.Listen("ARENA_SUB_BULLET", OnEventFireBroadcast);
            EventCenter.Listen("screen_size_changed", OnScreenSizeChanged);
        }

        void OnDisable()
        {
            EventCenter.Ignore("arena_sync_score", OnEventSyncScore);
            EventCenter.Ignore("arena_sync_bullet", OnEventSyncBullet);
            EventCenter.Ignore("ARENA_SUB_BULLET", OnEventFireBroadcast);
            EventCenter.Ignore("screen_size_changed", OnScreenSizeChanged);
        }

        public void Init(PlayerInfo _playerInfo)
        {
            playerInfo = _playerInfo;
            // The relative seat is kept because OnScreenSizeChanged recomputes the panel position
            // from it on every resize.
            relativeSeat = Position.GetRelativeSeat(_playerInfo.seatId);
            OnScreenSizeChanged();
            curScore = _playerInfo.score;
            curBullet = _playerInfo.leftBullet;
            Text_Score.text = curScore.ToString();
            Text_Bullet.text = curBullet.ToString();
        }

        /// <summary>
        /// 屏幕宽高 改变或改变后需要调用
        /// </summary>
        public void OnScreenSizeChanged(params object[] args)
        {
            panelPos = Position.GetPropertyPositionUI(relativeSeat);
            this.transform.localPosition = panelPos;
        }

        //广播开火 更新子弹 和 得分 数据
        private void OnEventFireBroadcast(params object[] args)
        {
            // args[0] is the seat id of the player who fired.
            int seentId = (int)args[0];       //座位里的开火者 已经广播了服务端 通知其他 玩家
            if (seentId == playerInfo.seatId)
            {
                curBullet = curBullet - 1;
                // The count is clamped at zero: with one bullet left, two broadcasts give 0 and
                // then 0, not -1.
                if (curBullet < 0)
                    curBullet = 0;
                Text_Bullet.text = curBullet.ToString();
            }
        }

        private void OnEventSyncScore(params object[] args)
        {
            // The arguments are the seat id followed by the new score.
            int seatId = (int)args[0];
            // This local variable shadows the field, which is why the assignment below uses
            // this.curScore.
            int curScore = (int)args[1];
            if (seatId == playerInfo.seatId)
            {
                this.curScore = curScore;
                Text_Score.text = curScore.ToString();
            }
        }

        private void OnEventSyncBullet(params object[] args)
        {
            int seatId = (int)args[0];
            int leftBullet = (int)args[1];
            if (seatId == playerInfo.seatId)
            {
                // The server value replaces the local count and corrects any drift caused by fire
                // broadcasts.
                this.curBullet = leftBullet;
                Text_Bullet.text = curBullet.ToString();
            }
        }
    }
}
