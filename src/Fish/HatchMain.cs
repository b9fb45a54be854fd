/*
 * Main hatch window: it shows the event time range and the player's diamond and conch totals, and
 * it switches between the hatch and synthesize panels with a toggle group. Start wires up each
 * toggle and selects the first. While the window is enabled, diamond and conch change events
 * refresh the totals. On enable it may open the guide popup, and on disable it destroys any guide
 * it finds by name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class HatchMain : MonoBehaviour
    {
        public Transform toggleGroup;
        public GameObject hatchTab;
        public GameObject systhesizeTab;
        public GameObject bookTab;
        public TextMeshProUGUI labTime;
        public TextMeshProUGUI labDiamond;
        public TextMeshProUGUI labConch;

        void OnEnable()
        {
            EventCenter.Listen("diamond_info_change", OnEventConchChange);
            EventCenter.Listen("conch_info_chg", OnEventConchChange);
            // The guide opens only when the egg drop count is exactly 1 and HatchGuide has not yet
            // stored hatch_guide_poped as 1.
            if (Hatch.Instance.eggDropCount == 1 && PlayerPrefs.GetInt("hatch_guide_poped") != 1)
            {
                UIPopup.Load("ui_hatch", "hatch_guide", false);
            }
        }
        void OnDisable()
        {
            EventCenter.Ignore("diamond_info_change", OnEventConchChange);
            EventCenter.Ignore("conch_info_chg", OnEventConchChange);
            GameObject guide = GameObject.Find("hatch_guide");
            if (guide != null)
            {
                Destroy(guide);
            }
        }

        public void OnEventConchChange(params object[] arr)
        {
            labDiamond.text = Utils.AbbrWan(HandlerPlayerProperty.inst.diamond);
            labConch.text = Utils.AbbrWan(HandlerPlayerProperty.inst.conch);
        }

        void Start()
        {
            Audio.PlayEffect("activity_free_coin_effect");
            labTime.text = "活动时间:" + Utils.Timestamp2Range(Hatch.Instance.st, Hatch.Instance.et);
            for (int j = 0, n = this.toggleGroup.childCount; j < n; j++)
            {
                Transform child = this.toggleGroup.transform.GetChild(j);
                Toggle toggle = child.GetComponent<Toggle>();
                // Each lambda captures its own toggle, because toggle is declared inside the loop.
                toggle.onValueChanged.AddListener((bool value) =>
                {
                    this.OnSelect(value, toggle);
                });
                if (j == 0)
                {
                    // OnSelect is also called directly for the first toggle, because isOn may
                    // already be true, and then no change event fires.
                    toggle.isOn = true;
                    OnSelect(true, toggle);
                }
            }
            labDiamond.text = Utils.AbbrWan(HandlerPlayerProperty.inst.diamond);
            labConch.text = Utils.AbbrWan(HandlerPlayerProperty.inst.conch);
        }

        void OnSelect(bool isOn, Toggle toggle)
        {
            // Any toggle other than toggle1, or toggle1 turning off, shows the synthesize panel;
            // bookTab is not touched here.
            if (toggle.name.Equals("toggle1") & isOn)
            {
                hatchTab.SetActive(true);
                systhesizeTab.SetActive(false);
            }
            else
            {
                hatchTab.SetActive(false);
                systhesizeTab.SetActive(true);
            }
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
            Audio.StopEffect("activity_free_coin_effect");
        }

        public void OnBtnDesc()
        {
            UIPopup.Load("ui_hatch", "hatch_desc", true);
        }

        public void OnBtnShop(string name)
        {
            Shop.ShowWindow(name, false);
        }
    }
}
