/*
 * Flies up to five drop icons from ptFrom to ptTo and then reports the full drop count. The caller
 * sets dropCnt, ptFrom and ptTo before Start. Init places root there and animates the first
 * showCnt entries of allDropEffects. Each entry waits 1.8 s plus 0.15 s per index, moves under
 * this object, flies to ptTo and removes itself. Every arrival bumps flyOnPosCnt. The last one
 * triggers "competition_drop_fly_on_pos" with dropCnt and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Fish
{
    public class GameEffectCompetitionDropFlyRevision : MonoBehaviour
    {



        [HideInInspector]
        public int itemId = -1;


        public GameObject[] allDropEffects;
        public Image[] dropItemImgs;
        public GameObject root;



        [HideInInspector]
        public int dropCnt;
        [HideInInspector]
        public Vector2 ptFrom;
        [HideInInspector]
        public Vector2 ptTo;


        private int showCnt;
        private int flyOnPosCnt;


        private void Start()
        {
            Init();
        }

        private void Init()
        {
            flyOnPosCnt = 0;

            int maxShowCnt = 5;

            root.transform.localPosition = ptFrom;

            // Example: dropCnt 8 shows 5 icons, but the event still carries 8. With dropCnt 0
            // nothing flies, so no arrival triggers the event or the destroy.
            showCnt = dropCnt > maxShowCnt ? maxShowCnt : dropCnt;
            ShowFlyAnim();
        }


        private void ShowFlyAnim()
        {
            // Flight time grows with the log of the distance: 999 units give log10(1000) = 3, and
            // 3 / 5.5 is about 0.55 s.
            float timeR = Mathf.Log10(Vector2.Distance(ptFrom, ptTo) + 1) / 5.5f;

            for (int i = 0; i < showCnt; i++)
            {
                GameObject ngo = allDropEffects[i];
                ngo.SetActive(true);

                float delayTime = 1.8f + 0.15f * i;
                ngo.RunAction(GAction.Sequence(GAction.DelayTime(delayTime), GAction.CallFunc(() =>
                {
                    // Moving the icon under this object before it flies means root no longer
                    // carries it.
                    ngo.transform.SetParent(transform);
                }), GAction.MoveTo(timeR, ptTo), GAction.CallFunc(() =>
                {
                    OnItemFlyOnPos();
                }), GAction.RemoveSelf()));
            }
        }


        private void OnItemFlyOnPos()
        {
            flyOnPosCnt++;
            // The event and the destroy wait until every shown icon has reached ptTo, whatever
            // order they arrive in.
            if (flyOnPosCnt < showCnt)
            {
                return;
            }


            EventCenter.Trigger("competition_drop_fly_on_pos", new object[] { dropCnt });
            Destroy(gameObject);
        }


        //显示时显示一样的Icon
        private void RefreshUi()
        {
            if (itemId == 3301 || itemId < 0)
            {
                return;
            }

            Config.Item confItem = Config.GetItem(itemId);
            if (confItem == null)
            {
                return;
            }


            string iconName = confItem.bigIcon;
            string strSpriteAtlas = "atlas_icon";
            for (int i = 0; i < dropItemImgs.Length; i++)
            {
                Image img = dropItemImgs[i];
                img.sprite = Asset.LoadSprite(strSpriteAtlas, iconName);
            }
        }


        void Update()
        {

        }
    }
}
