/*
 * Plays lucky-card animator states and reports their completion to Lua as events. playAnimator
 * plays a state and stores a completion name built from it, which onAnimationPlayOver sends later.
 * The other public methods each send a fixed event name, and flipToBackOver also passes this
 * card's index.
 */
using UnityEngine;

using UnityEngine.UI;

namespace Fish
{
    public class LuckyCardAnim : MonoBehaviour
    {
        private Animator cardAnimator;
        public int cardIndex;
        string flipToFace = "lucky_card_normalreward";
        string flipToBack = "lucky_card_normalreward01";
        string fuReward = "lucky_card_fureward";
        private string animationOverName = "";  // 当前动画播放完成后触发的事件名称

        // Use this for initialization
        void Start()
        {
            // The Animator is fetched either here or lazily in playAnimator, whichever runs first.
            if (cardAnimator == null) {
                cardAnimator = this.GetComponent<Animator>();
            }
        }

        public void playAnimator(string name)
        {
            if (cardAnimator == null) {
                cardAnimator = this.GetComponent<Animator>();
            }

            if (cardAnimator != null) {
                cardAnimator.Play(name);
            }
            // The name is stored even when there is no Animator; for example,
            // playAnimator("lucky_card_fureward") stores lucky_card_fureward_play_over.
            animationOverName = string.Format("{0}_play_over", name);
        }

        /// <summary>
        /// 动画播放完成回调，具体的逻辑通过触发lua中的事件通知
        /// </summary>
        public void onAnimationPlayOver()
        {
            // Sends the name stored by the most recent playAnimator call, so a second playAnimator
            // before this runs replaces the first name.
            LuaUtils.TriggerEvent(animationOverName);
        }

        // 状态一的次数动画播放完成
        public void playOverStateOne()
        {
            LuaUtils.TriggerEvent("animation_play_stateone_over");
        }

        // 状态二的次数动画播放完成
        public void playOverStateTwo()
        {
            LuaUtils.TriggerEvent("animation_play_stateTwo_over");
        }

        // 状态三的次数动画播放完成
        public void playOverStateThree()
        {
            LuaUtils.TriggerEvent("animation_play_stateThree_over");
        }

        /// <summary>
        /// 主动切换面动画播放完成，用作卡牌两步动画切换，
        /// 先播放动画 -> 翻牌之后再次播放动画
        /// </summary>
        public void flipToFaceOver()
        {
            LuaUtils.TriggerEvent("lucky_card_flip_to_face");
        }

        public void flipToBackOver()
        {
            // cardIndex lets the Lua handler tell which card finished flipping.
            LuaUtils.TriggerEvent("lucky_card_flip_to_back", cardIndex);
        }

        void OnEnable()
        {
        }

        void OnDisable()
        {
        }
        
    }
}
