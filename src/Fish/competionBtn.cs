/*
 * Competition button that reacts to drop events. On show_competition_drop it starts a fly effect
 * from the fish that dropped the item to a point beside the button. On competition_drop_fly_on_pos
 * it plays its shake animation. Both listeners exist only while the object is enabled.
 */
using System;
using UnityEngine;

namespace Fish
{
    public class competionBtn : MonoBehaviour
    {
        private string shakeAnimName = "competition_btn";
        private Animator cardAnimator;

        // Use this for initialization
        void Start()
        {
            cardAnimator = GetComponent<Animator>();
        }

        public void playShakeAnim()
        {
            cardAnimator.Play(shakeAnimName);
        }

        void Update()
        {

        }

        void OnEnable()
        {
            Debug.LogWarning("competition btn come in 0001 listen drop xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
            EventCenter.Listen("show_competition_drop", showDrop);
            EventCenter.Listen("competition_drop_fly_on_pos", onFlyOnPos);
        }

        void OnDisable()
        {
            EventCenter.Ignore("show_competition_drop", showDrop);
            EventCenter.Ignore("competition_drop_fly_on_pos", onFlyOnPos);
        }

        public void showDropByBtnFortest()
        {

        }

        private void onFlyOnPos(params object[] arr)
        {
            playShakeAnim();
        }

        //直接播放掉落
        private void showDrop(params object[] arr)
        {
            // Expects the fish id, the fish level and a colon-separated drop string, in that
            // order.
            int fishId = (int)arr[0];
            int fishLevel = (int)arr[1];
            string dropItems = (string)arr[2];

            // The goods id is the second field minus 10000; for example, "a:10025" yields 25.
            int goodsId = Int32.Parse(dropItems.Split(':')[1]) - 10000;

            //飞行开始
            Vector2 fishUIPos;
            // When GetFishByFishId finds no fish, the flight starts from (0, 0).
            if (GameView.inst.GetFishByFishId(fishId) != null)
            {
                fishUIPos = GameView.inst.GetFishPosUI(fishId);
            }
            else
            {
                fishUIPos = new Vector2(0, 0);
            }
            Vector3 oPos = transform.parent.localPosition;
            // Ends 10 units left of the parent's local position.
            Vector2 endPos = new Vector2(oPos.x - 10, oPos.y);

            GameEffect.inst.CompetitionFly(fishUIPos, endPos, goodsId, fishLevel);
        }
    }
}
