/*
 * Runs a three-step tutorial on the hatch screen. Step 1 points the hand at the first egg the bag
 * holds and records in PlayerPrefs that the guide was shown. Clicking an egg moves to step 2, and
 * the popup's action button moves to step 3. Steps 2 and 3 do nothing until step 1 has run, and if
 * no egg is held at start, step 1 waits for an egg-list update event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HatchGuide : MonoBehaviour
    {
        public Image mask;
        public Transform hand;
        public GameObject step1;
        public GameObject step2;
        public GameObject step3;

        private bool step1Inited;
        // Start is called before the first frame update
        void Start()
        {
            EventCenter.Listen("hatch_guide_click1", OnStep2);
            EventCenter.Listen("hatch_guide_click2", OnStep3);
            if (GetFirstEggIndex() == -1)
            {
                EventCenter.Listen("hatch_update_egg_list ", OnStep1);
            }
            else
            {
                OnStep1();
            }
        }

        void OnDestroy()
        {
            EventCenter.Ignore("hatch_update_egg_list ", OnStep1);
            EventCenter.Ignore("hatch_guide_click1", OnStep2);
            EventCenter.Ignore("hatch_guide_click2", OnStep3);
        }

        void OnStep1(params object[] arr)
        {
            if (step1Inited)
                return;
            int index = GetFirstEggIndex();
            if (index == -1)
                return;
            step1Inited = true;
            PlayerPrefs.SetInt("hatch_guide_poped", 1);
            // The hand sits on a grid of three columns spaced 100 apart, starting at (-348, 144);
            // index 4 is column 1, row 1, which gives (-248, 44).
            float tx = -348 + (index % 3) * 100;
            float ty = 144 - (index / 3) * 100;

            mask.gameObject.SetActive(true);
            hand.localPosition = new Vector3(tx, ty, 0);
            hand.gameObject.SetActive(true);

            step1.SetActive(true);
            step2.SetActive(false);
            step3.SetActive(false);
        }

        void OnStep2(params object[] arr)
        {
            if (!step1Inited)
                return;
            hand.localPosition = new Vector3(0, -150, 0);

            step1.SetActive(false);
            step2.SetActive(true);
            step3.SetActive(false);
        }

        void OnStep3(params object[] arr)
        {
            if (!step1Inited)
                return;
            hand.gameObject.SetActive(false);
            // From step 3 on, the mask catches raycasts, which blocks input beneath it.
            mask.raycastTarget = true;

            step1.SetActive(false);
            step2.SetActive(false);
            step3.SetActive(true);
        }


        /// <summary>
        /// Returns the position in eggLists of the first egg found in the bag, or -1 when none is
        /// held.
        /// </summary>
        int GetFirstEggIndex()
        {
            int index = -1;
            for (int i = 0; i < Hatch.Instance.eggLists.Count; i++)
            {
                int itemId = Hatch.Instance.eggLists[i];
                if (Bag.inst.GetItemInfoById(itemId) != null)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        public void OnBtnTips()
        {
            MessageTip.Inst.Show("请跟随指引操作", 2);
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }
    }
}
