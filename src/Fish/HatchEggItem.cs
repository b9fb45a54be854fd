/*
 * Drives one egg slot in the hatch list: it shows the count, star badge and egg art, and it greys
 * the slot and turns off dragging and buttons when the egg can't be used. Data arrives through one
 * of two SetEggData overloads, either bag info or an item id looked up in the bag, and both derive
 * the star that the handlers compare. While enabled, the slot follows hatch events: a put click
 * starts an endless shake, and egg clicks or tab-mask clicks stop it. Putting eggs into the
 * synthesis list or taking them out updates the remaining count and decides which slots stay
 * usable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Text;

namespace Fish {
    public class HatchEggItem : MonoBehaviour {

        public Text labNum;
        public Image level;
        public Image egg;
        /// <summary>
        /// Star level counted from 1; on the synthesize tab, star 7 keeps the slot greyed and
        /// locked.
        /// </summary>
        private int star;
        [HideInInspector]
        public BagItemInfo _info;
        private int _itemId;


        void OnEnable() {
            // Listeners are paired with the Ignore calls in OnDisable, so a hidden slot doesn't
            // react to hatch events.
            EventCenter.Listen("hatch_on_click_put", OnEvtClickPut);
            EventCenter.Listen("hatch_on_click_egg", OnEvtClickEggItem);
            EventCenter.Listen("hatch_on_click_hatchtab_mask", OnEvtStopEggAction);
            EventCenter.Listen("hatch_synthesize_put_egg", OnEvtSynthesizePutEgg);
            EventCenter.Listen("hatch_del_synthesize_put_egg", OnEvtDelSynthesizePutEgg);
        }

        void OnDisable() {
            transform.DOPause();
            EventCenter.Ignore("hatch_on_click_put", OnEvtClickPut);
            EventCenter.Ignore("hatch_on_click_egg", OnEvtClickEggItem);
            EventCenter.Ignore("hatch_on_click_hatchtab_mask", OnEvtStopEggAction);
            EventCenter.Ignore("hatch_synthesize_put_egg", OnEvtSynthesizePutEgg);
            EventCenter.Ignore("hatch_del_synthesize_put_egg", OnEvtDelSynthesizePutEgg);
        }

        void OnEvtClickPut(params object[] arr) {
            // Shakes with strength 1 over one second, vibrato 10 and randomness 90, and loops
            // forever (-1) until one of the pause handlers stops it.
            transform.DOShakePosition(1, 1, 10, 90, false, true).SetLoops(-1);
        }
        void OnEvtClickEggItem(params object[] arr) {
            if (Hatch.Instance.isWaitPutEgg) {
                transform.DOPause();
                gameObject.StopAllActions();
            }
        }

        void OnEvtStopEggAction(params object[] arr) {
            transform.DOPause();
            gameObject.StopAllActions();
        }

        void OnEvtSynthesizePutEgg(params object[] arr) {
            if (_info == null) {
                return;
            }
            // The remaining count is the bag count minus the size of the synthesis list; for
            // example, count 3 with 3 placed leaves 0, so the slot is greyed and locked.
            if (((BagItemInfo)arr[0]).itemId == _info.itemId) {
                if (_info.count - Hatch.Instance.synthesizeData.itemList.Count == 0) {
                    Utils.SetGray(egg);
                    transform.GetComponent<HatchItemDrag>().enabled = false;
                    if (Hatch.Instance.tabType == Hatch.TabType.Synthesize) {
                        egg.GetComponent<ButtonPress>().enabled = false;
                        egg.GetComponent<Button>().enabled = false;
                    }
                }
                labNum.text = string.Format("{0}", _info.count - Hatch.Instance.synthesizeData.itemList.Count);
            } else {
                // Once the synthesis list holds any egg, slots whose star differs from the list's
                // star are locked, so only eggs of the same star can join.
                if (Hatch.Instance.tabType == Hatch.TabType.Synthesize
                    && Hatch.Instance.synthesizeData.itemList.Count > 0 && Hatch.Instance.synthesizeData.star != star) {
                    Utils.SetGray(egg);
                    transform.GetComponent<HatchItemDrag>().enabled = false;
                    if (Hatch.Instance.tabType == Hatch.TabType.Synthesize) {
                        egg.GetComponent<ButtonPress>().enabled = false;
                        egg.GetComponent<Button>().enabled = false;
                    }
                }
            }
        }

        void OnEvtDelSynthesizePutEgg(params object[] arr) {
            if (_info == null) {
                return;
            }
            if (((BagItemInfo)arr[0]).itemId == _info.itemId) {
                // This mirrors the put handler: a remaining count of exactly 1 means the slot has
                // just come back from 0, so it is re-enabled, for example count 3 with 2 still
                // placed.
                if (_info.count - Hatch.Instance.synthesizeData.itemList.Count == 1) {
                    Utils.SetNormal(egg);
                    transform.GetComponent<HatchItemDrag>().enabled = true;
                    if (Hatch.Instance.tabType == Hatch.TabType.Synthesize) {
                        egg.GetComponent<ButtonPress>().enabled = true;
                        egg.GetComponent<Button>().enabled = true;
                    }
                }
                labNum.text = string.Format("{0}", _info.count - Hatch.Instance.synthesizeData.itemList.Count);
            } else {
                // When the list is empty again, slots of other stars are re-enabled, except star
                // 7, which stays locked as SetEggData set it.
                if (Hatch.Instance.tabType == Hatch.TabType.Synthesize
                    && Hatch.Instance.synthesizeData.itemList.Count <= 0 && Hatch.Instance.synthesizeData.star != star && star != 7) {
                    Utils.SetNormal(egg);
                    transform.GetComponent<HatchItemDrag>().enabled = true;
                    if (Hatch.Instance.tabType == Hatch.TabType.Synthesize) {
                        egg.GetComponent<ButtonPress>().enabled = true;
                        egg.GetComponent<Button>().enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 背包数据，综合蛋仓库
        /// </summary>
        /// <param name="info"></param>
        public void SetEggData(BagItemInfo info) {
            Config.Item cfgItem = Config.GetItem(info.itemId);
            if (cfgItem == null) return;
            _info = info;
            labNum.text = info.count.ToString();
            // The star is the last character of the config icon name; an icon ending in 5 gives
            // star 5 and sprite hatch_star_5, and int.Parse throws if that character isn't a
            // digit.
            char key = cfgItem.icon[cfgItem.icon.Length - 1];
            StringBuilder sb = new StringBuilder("hatch_star_").Append(key);
            star = int.Parse(key.ToString());
            level.sprite = Asset.LoadSprite("atlas_hatch", sb.ToString());
            level.SetNativeSize();
            egg.sprite = Asset.LoadSprite("atlas_hatch", cfgItem.bigIcon);

            // The else branch resets the normal state, because a reused slot may have been greyed
            // by an earlier call.
            if (Hatch.Instance.tabType == Hatch.TabType.Synthesize) {
                if (star == 7) {
                    Utils.SetGray(egg);
                    transform.GetComponent<HatchItemDrag>().enabled = false;
                    if (Hatch.Instance.tabType == Hatch.TabType.Synthesize) {
                        egg.GetComponent<ButtonPress>().enabled = false;
                        egg.GetComponent<Button>().enabled = false;
                    }
                } else {
                    Utils.SetNormal(egg);
                    transform.GetComponent<HatchItemDrag>().enabled = true;
                    if (Hatch.Instance.tabType == Hatch.TabType.Synthesize) {
                        egg.GetComponent<ButtonPress>().enabled = true;
                        egg.GetComponent<Button>().enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 服务器数据，蛋库存
        /// </summary>
        /// <param name="itemId"></param>
        public void SetEggData(int itemId) {
            _itemId = itemId;
            Config.Item cfgItem = Config.GetItem(itemId);
            if (cfgItem == null) return;
            // Here the star is the egg's position in eggLists plus one, so the first listed egg is
            // star 1 and an id missing from the list gives 0.
            star = Hatch.Instance.eggLists.IndexOf(itemId) + 1;
            StringBuilder sb = new StringBuilder("hatch_star_").Append(star);
            level.sprite = Asset.LoadSprite("atlas_hatch", sb.ToString());
            level.SetNativeSize();
            egg.sprite = Asset.LoadSprite("atlas_icon", cfgItem.bigIcon);

            _info = Bag.inst.GetItemInfoById(itemId);
            // With no bag entry the slot shows 0 and can't be dragged; the "0" label also makes
            // OnBtnEgg ignore clicks on the synthesize tab.
            if (_info == null) {
                labNum.text = "0";
                Utils.SetGray(egg);
                transform.GetComponent<HatchItemDrag>().enabled = false;
                return;
            }
            if (Hatch.Instance.tabType == Hatch.TabType.Synthesize && star == 7) {
                Utils.SetGray(egg);
                transform.GetComponent<HatchItemDrag>().enabled = false;
            } else {
                Utils.SetNormal(egg);
                transform.GetComponent<HatchItemDrag>().enabled = true;
            }
            labNum.text = _info.count.ToString();
        }


        /// <summary>
        /// 展示孵化/合成界面，非引导界面
        /// </summary>
        public void OnBtnEgg() {
            // On the hatch tab, a click opens the detail popup even for an empty slot. On the
            // synthesize tab, an empty or star 7 egg returns early, which also skips the guide
            // event.
            if (Hatch.Instance.tabType == Hatch.TabType.Hatch) {
                Audio.PlayEffect("ui_select");
                EventCenter.Trigger("hatch_on_click_egg", _info);
                UIPopup.Load<HatchEggItemView>("ui_hatch", "hatch_item_view", false).Init(_info, _itemId);
            } else {
                if (labNum.text == "0" || star == 7)
                    return;
                Audio.PlayEffect("ui_select");
                EventCenter.Trigger("hatch_on_click_egg", _info);
            }

            //引导相关
            EventCenter.Trigger("hatch_guide_click1");
        }

        /// <summary>
        /// 长按无用
        /// </summary>
        public void OnLongPress() {
        }
    }
}
