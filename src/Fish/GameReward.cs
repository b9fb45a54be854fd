/*
 * Routes a list of reward items to a popup: five or fewer items load the "reward_5" layout from
 * the "ui_common" bundle, more items load "reward", and the loaded GameRewardView displays them. A
 * null or empty list only logs. The array overload copies the items into a list and forwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameReward
    {
        /// <summary>
        /// Shared instance, which GameRewardView also calls to show the items left over after its
        /// first ten.
        /// </summary>
        public static GameReward Inst = new GameReward();
        private static GameReward _gameReward;

        public Animation ani;
        public void ShowReward(MsgGiftItem[] items, MsgArtifactAddition artifactAddition = null, bool isPlaySound = true)
        {
            ShowReward(new List<MsgGiftItem>(items), artifactAddition, isPlaySound);
        }

        public void ShowReward(List<MsgGiftItem> msgGiftItems, MsgArtifactAddition artifactAddition = null, bool isPlaySound = true)
        {
            if (msgGiftItems != null && msgGiftItems.Count > 0)
            {
                int cnt = msgGiftItems.Count;
                var animateName = "animation" + msgGiftItems.Count;
                // For example, 3 items pick reward_5 and 8 items pick reward; either view shows at
                // most ten items at once.
                if (msgGiftItems.Count <= 5)
                {
                    GameRewardView win = UIPopup.Load<GameRewardView>("ui_common", "reward_5");
                    if (win != null)
                        win.ShowReward(msgGiftItems, artifactAddition, isPlaySound);
                }
                else
                {
                    GameRewardView win = UIPopup.Load<GameRewardView>("ui_common", "reward");
                    if (win != null)
                        win.ShowReward(msgGiftItems, artifactAddition, isPlaySound);
                }
            }
            else
            {
                Debug.Log("rewards count err!");
            }
        }


    }
}
