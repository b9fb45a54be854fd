/*
 * Detail popup for one egg. Init fills in the name, description, star badge, count, hatch time and
 * a list of reward lines with their odds, and picks the action button art for the current tab.
 * While the popup exists, it sets Hatch.Instance.eggItemView, which HatchItemDrag checks to ignore
 * drags. The action button either asks the server to hatch in the first free pit or, on the
 * synthesize tab, triggers hatch_click_to_put_egg with the bag entry; either way the popup then
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using TMPro;

namespace Fish {
    public class HatchEggItemView : MonoBehaviour {

        private BagItemInfo _info;
        public Text labNum;
        public Image level;
        public Image egg;
        public Image btnImg;
        public Transform nodeDes;
        public GameObject desItem;
        public TextMeshProUGUI desLaber;
        public TextMeshProUGUI nameLaber;
        public TextMeshProUGUI matureLaber;
        public TextMeshProUGUI itemDes;
        public GameObject btnOk;

        public Image bg;
        public int _itemId;

        /// <summary>
        /// 查看孵化/合成界面，非引导界面
        /// </summary>
        /// <param name="info"></param>
        public void Init(BagItemInfo info, int itemId) {
            _info = info;
            _itemId = itemId;
            Config.Item cfgItem = Config.GetItem(itemId);
            if (cfgItem == null) return;
            // The action button shows only when the bag holds this egg; a null info shows count 0.
            btnOk.SetActive(info != null);
            labNum.text = info == null ? "0" : info.count.ToString();
            // The star comes from the order of eggLists, as in HatchEggItem's item-id overload,
            // and it keys matureInfoDict.
            int star = Hatch.Instance.eggLists.IndexOf(itemId) + 1;
            StringBuilder sb = new StringBuilder("hatch_star_").Append(star);
            MatureInfo matureInfo = Hatch.Instance.matureInfoDict[star];
            if (matureInfo != null) {
                InitDescList();
            }
            itemDes.text = Config.Str(cfgItem.itemDesc);
            // Reads matureInfo only when it is set, as the odds list does with the null
            // check above.
            if (matureInfo != null) {
                matureLaber.text = new StringBuilder("孵化时间:").Append(GetMatureMinute(matureInfo.cost_count)).ToString();
            }
            nameLaber.text = Config.Str(cfgItem.itemName);
            level.sprite = Asset.LoadSprite("atlas_hatch", sb.ToString());
            level.SetNativeSize();
            egg.sprite = Asset.LoadSprite("atlas_icon", cfgItem.bigIcon);
            if (Hatch.Instance.tabType == Hatch.TabType.Hatch) {
                btnImg.sprite = Asset.LoadSprite("atlas_hatch", "hatch_put_in");
            } else if (Hatch.Instance.tabType == Hatch.TabType.Synthesize) {
                btnImg.sprite = Asset.LoadSprite("atlas_hatch", "hatch_compose");
            }
        }

        /// <summary>
        /// Times under 60 seconds show as seconds, and longer times show as whole minutes rounded
        /// down; for example, 45 gives 45秒 and 150 gives 2分钟.
        /// </summary>
        string GetMatureMinute(int second) {
            if (second < 60) {
                return second + "秒";
            } else {
                return second / 60 + "分钟";
            }
        }

        public void OnBtnClose() {
            Destroy(gameObject);
        }


        /// <summary>
        /// Start and OnDestroy bracket the popup's life with the eggItemView flag that blocks egg
        /// dragging.
        /// </summary>
        void Start() {
            Hatch.Instance.eggItemView = true;
        }

        void OnDestroy() {
            Hatch.Instance.eggItemView = false;
        }


        /// <summary>
        /// 查看孵化/合成界面，非引导界面
        /// </summary>
        public void OnButtonClick() {
            if (Hatch.Instance.tabType == Hatch.TabType.Hatch) {
                // A returned 0 means no pit is free, so the start request is sent only for a
                // non-zero position, which is stored in curPitPosition first.
                int hitPos = Hatch.Instance.GetFreeEggHitPos();
                if (hitPos != 0) {
                    Hatch.Instance.curPitPosition = hitPos;
                    NetSender.GetStartHatch(Hatch.Instance.curPitPosition, _itemId + 10000, false);
                } else {
                    MessageTip.Inst.Show("孵化位已满，放入失败。", 2);
                }
            } else if (Hatch.Instance.tabType == Hatch.TabType.Synthesize) {
                EventCenter.Trigger("hatch_click_to_put_egg", _info);
            }
            // Destroy takes effect at the end of the frame, so the guide trigger below still runs.
            Destroy(gameObject);

            //引导相关
            EventCenter.Trigger("hatch_guide_click2");
        }

        void InitDescList() {
            // Rows are rebuilt on every call: each child after index 0 is destroyed and the
            // template is hidden, which relies on desItem being the first child of nodeDes.
            for (int i = nodeDes.childCount - 1; i >= 0; i--) {
                if (i > 0) {
                    Destroy(nodeDes.GetChild(i).gameObject);
                } else {
                    desItem.SetActive(false);
                }
            }
            var desList = Hatch.Instance.eggTipsDict[_itemId];
            // The background grows with the row count: up to 3 rows gives height 388, 4 gives 420,
            // 5–6 gives 460, 7–8 gives 520, 9–10 gives 580, and more gives 620.
            if (desList.Count <= 3) {
                bg.rectTransform.sizeDelta = new Vector2(326, 388);
            } else if (desList.Count <= 4) {
                bg.rectTransform.sizeDelta = new Vector2(326, 420);
            } else if (desList.Count <= 6) {
                bg.rectTransform.sizeDelta = new Vector2(326, 460);
            } else if (desList.Count <= 8) {
                bg.rectTransform.sizeDelta = new Vector2(326, 520);
            } else if (desList.Count <= 10) {
                bg.rectTransform.sizeDelta = new Vector2(326, 580);
            } else {
                bg.rectTransform.sizeDelta = new Vector2(326, 620);
            }
            // Row 0 fills the template itself and each later row is a clone appended under
            // nodeDes, so the rows keep list order.
            for (int i = 0; i < desList.Count; i++) {
                if (i == 0) {
                    TextMeshProUGUI labDesc = desItem.transform.Find("desLab").GetComponent<TextMeshProUGUI>();
                    TextMeshProUGUI labProbability = desItem.transform.Find("probabilityLab").GetComponent<TextMeshProUGUI>();
                    labDesc.text = desList[i].reward;
                    labProbability.text = desList[i].probability;
                    desItem.gameObject.SetActive(true);
                } else {
                    GameObject copy = UnityEngine.Object.Instantiate(desItem, nodeDes);
                    if (copy != null) {
                        TextMeshProUGUI labDesc = copy.transform.Find("desLab").GetComponent<TextMeshProUGUI>();
                        TextMeshProUGUI labProbability = copy.transform.Find("probabilityLab").GetComponent<TextMeshProUGUI>();
                        labDesc.text = desList[i].reward;
                        labProbability.text = desList[i].probability;
                        copy.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
