/*
 * Count hint for competition drops: updateCnt writes the number and replays its pop animation, and
 * onAnimPlayOver destroys the whole hint object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class competitionDropCntHint : MonoBehaviour
    {
        private string shakeAnimName = "competition_add_prop_hint";
        private Animator numAnimator;
        public Text cntObj;

        [HideInInspector]
        public int propCnt;

        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// The Animator comes from cntObj, fetched on the first call and cached; cntObj must carry
        /// one, or Play throws.
        /// </summary>
        public void updateCnt(int cnt)
        {
            cntObj.text = string.Format("{0}", cnt);
            //播放动画
            if(numAnimator == null)
            {
                //找到数字并播放动画
                numAnimator = cntObj.GetComponent<Animator>();
            }
            numAnimator.Play("pearl_add_num");
        }

        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        public void onAnimPlayOver()
        {
            Destroy(this.gameObject);
        }

        // Update is called once per frame
        void Update()
        {

        }

    }
}
