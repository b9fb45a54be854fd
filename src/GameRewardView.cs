/*
 * Reward popup that shows up to ten items at a time and then flies them away. ShowReward plays the
 * animation named after the shown count, fills the child slots "1" to "N" under bg, picks a voice
 * effect and shows any artifact bonus. Items past the tenth are kept and handed back to
 * GameReward.Inst when this window is destroyed, which chains further popups. The countdown or the
 * close button calls ItemRecovery, which in the game scene moves each icon toward the player's
 * seat. When nothing is left over, destruction triggers lottery_reward_ani_finish.
 */
using DG.Tweening;
using Fish;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameRewardView : WindowBase
{
    private static GameReward _gameReward;
    /// <summary>
    /// Starting value of the countdown. CountDown decrements before displaying, so the text shows
    /// 4, 3, 2, 1.
    /// </summary>
    private int countTime = 5;
    /// <summary>
    /// Length of the fly-out tween. It is also used as the destroy delay so the tween can finish.
    /// </summary>
    private float recoveryTime = 0.7f;
    public TMPro.TextMeshProUGUI timeText;
    public Image bg;
    public Animation ani;
    private List<GameRewardItem> itemList = new List<GameRewardItem>();
    /// <summary>
    /// Items beyond the tenth, which the next popup shows after this one is destroyed.
    /// </summary>
    private List<MsgGiftItem> giftItemTmp;

    /// <summary>
    /// 神器的提示UI
    /// </summary>
    public GameObject artifactImg;

    /// <summary>
    /// 神器的提示文本
    /// </summary>
    public TMPro.TextMeshProUGUI artifactAdd;
    // Start is called before the first frame update
    void Start()
    {
        // The first tick runs at once and the rest follow each second: ticks at 0, 1, 2 and 3 s
        // show 4, 3, 2, 1, and the last one closes the window.
        InvokeRepeating("CountDown", 0.0f, 1.0f);
    }

    void OnDestroy()
    {
        if (giftItemTmp != null && giftItemTmp.Count > 0)
        {
            // For example, with 23 items this popup shows 10, the next one (reward layout) shows
            // 10, and a third (reward_5) shows the last 3.
            GameReward.Inst.ShowReward(giftItemTmp);
        }
        else
        {
            EventCenter.Trigger("lottery_reward_ani_finish");
        }
    }

    /// <summary>
    /// 奖励动画
    /// </summary>
    /// <param name="msgGiftItems">道具数量</param>
    /// <param name="artifactAddition">神器数量</param>
    /// <param name="isPlaySound">是否需要播放音频</param>
    public void ShowReward(List<MsgGiftItem> msgGiftItems, MsgArtifactAddition artifactAddition = null, bool isPlaySound = true)
    {
        if (msgGiftItems.Count > 10)
        {
            // Keeps everything after index 9; for example, 12 items leave 2 for the next popup.
            giftItemTmp = msgGiftItems.GetRange(10, msgGiftItems.Count - 10);
        }
        if (msgGiftItems != null && msgGiftItems.Count > 0)
        {
            int cnt = System.Math.Min(msgGiftItems.Count, 10);
            var animateName = "reward_" + cnt;
            ani.Play(animateName);
            int i = 0;
            //当获得改炮台以及皮肤时,需要播放特殊音频,则需要一个开关
            bool isPlaySoundType = false;
            //当获得彩蛋炮台音频需要不同,需要一个开关
            bool isPlayCaidanTaiSound = false;
            bool isPlayGiftSound = false;
            //当获得神器时,需要播放特殊音频:sq-->代表神器的开头
            bool isArtifactSound = false;
            for (i = 0; i < cnt; i++)
            {
                // Each slot is a child of bg named by its 1-based position, so the prefab needs
                // one child per shown item.
                GameRewardItem item = bg.transform.Find((i + 1).ToString()).GetComponent<GameRewardItem>();
                MsgGiftItem gameRewardItem = msgGiftItems[i];
                item.SetItemData(gameRewardItem);
                itemList.Add(item);


                //增加指定物品id播放不同的音效
                if (gameRewardItem._id == 3106 || gameRewardItem._id == 3107 ||
                    gameRewardItem._id == 3108 || gameRewardItem._id == 3109 ||
                    gameRewardItem._id == 3553 || gameRewardItem._id == 3110)
                {
                    isPlaySoundType = true;
                }

                Config.Item cfgItem = Config.GetItem(gameRewardItem._id);
                // The three icon-prefix checks are independent, so one item can set several flags.
                if (cfgItem != null && cfgItem.icon.StartsWith("icon_paotai"))
                {
                    isPlayCaidanTaiSound = true;
                }
                if (cfgItem != null && cfgItem.icon.StartsWith("icon_lihe"))
                {
                    isPlayGiftSound = true;
                }
                if (cfgItem != null && cfgItem.icon.StartsWith("icon_sq"))
                {
                    isArtifactSound = true;
                }
                // Flags are not reset per item, so once one is set its effect is chosen again on
                // each later iteration. Priority runs artifact, then gift box, then cannon, then
                // the listed ids.
                if (Game.isLzlAudioOpen && isPlaySound)
                {
                    if (isArtifactSound)
                    {
                        Audio.PlayEffect("linzhiling_activity_shenqi");
                    }
                    else
                    if (isPlayGiftSound)
                    {
                        Audio.PlayEffect("linzhiling_activity_chibang");
                    }
                    else
                    if(isPlayCaidanTaiSound)
                    {
                        Audio.PlayEffect("linzhiling_activity_paotai");
                    }else if (isPlaySoundType)
                    {
                        Audio.PlayEffect("linzhiling_activity_draw");
                    }
                }
            }
        }
        else
        {
            CancelInvoke("CountDown");
            // An empty list closes the window after recoveryTime without running recovery. The
            // countdown is cancelled so it cannot also destroy the window.
            Destroy(gameObject, recoveryTime);
        }

        //如果神器有加成飞入背包的特效,直接显示即可;如果没有,则不需要播放拖尾动画
        if (artifactAddition != null && artifactAddition.ratio != 0)
        {
            artifactImg.SetActive(true);
            if (artifactAddition.itemId == 3555)
            {
                //神器聚宝盆
                artifactAdd.text = string.Format(Config.Str("string_shenqijubaopenshengxiao"), artifactAddition.ratio);
            }
            else
            {
                //神器翅膀
                artifactAdd.text = string.Format(Config.Str("string_shenqichibangshengxiao"), artifactAddition.ratio);
            }
        }


        // Played on every call, including the empty case.
        Audio.PlayEffect("reward");
    }


    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnBtnClose()
    {
        // The countdown is cancelled first so it cannot destroy the window a second time.
        CancelInvoke("CountDown");
        ItemRecovery();
        Destroy(gameObject, 0.05f);
    }

    void CountDown()
    {
        countTime--;
        timeText.text = countTime.ToString();
        // Closes at 1 rather than 0, so the player never sees 0.
        if (countTime <= 1)
        {
            CancelInvoke("CountDown");
            ItemRecovery();
            Destroy(gameObject, recoveryTime);
        }
    }

    /// <summary>
    /// 关闭回收奖励
    /// </summary>
    void ItemRecovery()
    {
        //如果是炮台里播放奖励动画
        if (SceneManager.GetActiveScene().name == "game")
        {
            // Icons animate only in the scene named game. Scenes other than game and lobby raise
            // MAGIC_RESULT_FINISH instead.
            ItemRecoveryGame();
        }
        else if (SceneManager.GetActiveScene().name == "lobby")
        {
            ItemRecoveryLobby();
        }
        else
        {
            EventCenter.Trigger("MAGIC_RESULT_FINISH");
        }
    }

    void ItemRecoveryGame()
    {
        // Targets come from the local player's seat as placed on this screen.
        int relativeSeat = Position.GetRelativeSeat(Game.seatId);
        for (int i = 0; i < itemList.Count; ++i)
        {
            GameRewardItem item = itemList[i];
            GameObject iconObj = item.transform.GetChild(0).gameObject;
            // Gold and diamond fly to the property counter and every other type flies to the
            // cannon. Both move with QuadOut easing and shrink to 0.2 over recoveryTime.
            if (item.itemType == GameRewardItem.ItemType.gold || item.itemType == GameRewardItem.ItemType.diamond)
            {
                Vector2 target = Position.GetPropertyPositionUI(relativeSeat);
                iconObj.RunAction(GAction.Spawn(new GAction[] {
                    GAction.MoveTo(recoveryTime, target).Ease(EaseType.QuadOut),
                    GAction.ScaleTo(recoveryTime, 0.2f, 0.2f, 1f) }));
            }
            else
            {
                Vector2 target = Position.GetCannonPositionUI(relativeSeat);
                iconObj.RunAction(GAction.Spawn(new GAction[] {
                    GAction.MoveTo(recoveryTime, target).Ease(EaseType.QuadOut),
                    GAction.ScaleTo(recoveryTime, 0.2f, 0.2f, 1f) }));
            }
        }
    }

    void ItemRecoveryLobby()
    {

    }

    private class RewardsItemCompairer : IComparer<MsgGiftItem>
    {
        public int Compare(MsgGiftItem x, MsgGiftItem y)
        {
            // Orders items by ascending id.
            return x._id - y._id;
        }
    }
}
