/*
 * Runs a tabbed equipment window with three panels: forge, gun change and wing. Each tab handler
 * loads its panel prefab under anchor the first time and reactivates it later, hides whichever
 * other panels exist, and restyles all six tab labels and three tab sprites so the active tab is
 * yellow and the rest are blue. ShowView picks the first tab from two static flags that other code
 * sets before opening the window. The forge tab opens only when Me.weaponId is at least 2136.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 装备
    /// </summary>
    public class Equip : WindowBase
    {
        public Button btnForge;
        public Button btnChangeGun;
        public Button btnWing;
        
        public GameObject forge;
        public GameObject changeGun;
        public GameObject wing;

        public Text labBtnForge1;
        public Text labBtnGun1;
        public Text labBtnWing1;
        public Text labBtnForge2;
        public Text labBtnGun2;
        public Text labBtnWing2;

        /// <summary>
        /// Static, so they are set before ShowView runs. showTap is cleared once used, but
        /// showForge is never reset here.
        /// </summary>
        public static bool showForge = false;
        public static string showTap = "";

        public void ShowView()
        {
            // The forge opens only when both the flag and the weaponId threshold pass. Otherwise
            // the gun change tab is the default.
            if (showForge && Me.weaponId >= 2136)
            {
                OnBtnForge();
            }
            else
            {
                OnBtnChangeGun();
            }
            //外部特殊调用
            if (showTap == "翅膀")
            {
                showTap = "";
                OnBtnWing();
            }
        }

        public void OnBtnClose()
        {
            // Destroys the whole window along with any panels loaded under it.
            Destroy(gameObject);
        }

        public void OnBtnForge()
        {
            // Same threshold as ShowView. Below it, only a tip appears and the current tab stays.
            if(Me.weaponId < 2136)
            {
                MessageTip.Inst.Show(Config.Str("string_shengjidao1000beipaokaiqiduanzao"), 2);
                return;
            }
            
            // Loaded on first use and kept in the field, so later clicks only reactivate it.
            if (forge == null)
            {
                forge = Asset.LoadPrefab(anchor.transform, "ui_lobby", "forge", true);
            }
            else
            {
                forge.gameObject.SetActive(true);
            }

            // Null checks are needed because the other panels may not have been loaded yet.
            if(wing != null) wing.gameObject.SetActive(false);
            if(changeGun != null) changeGun.gameObject.SetActive(false);
            
            // Both labels of the active tab get the yellow font; the others get blue.
            labBtnForge1.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            labBtnForge2.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            labBtnGun1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            labBtnGun2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            labBtnWing1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            labBtnWing2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            btnForge.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_yellow");
            btnChangeGun.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
            btnWing.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
        }

        public void OnBtnChangeGun()
        {
            // Same lazy load-or-show pattern as the forge tab.
            if (changeGun == null)
            {
                changeGun = Asset.LoadPrefab(anchor.transform, "ui_lobby", "changeGun", true);
            }
            else
            {
                changeGun.gameObject.SetActive(true);
            }

            if(forge != null) forge.gameObject.SetActive(false);
            if(wing != null) wing.gameObject.SetActive(false);
            labBtnGun1.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            labBtnGun2.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            labBtnForge1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            labBtnForge2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            labBtnWing1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            labBtnWing2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            btnChangeGun.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_yellow");
            btnForge.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
            btnWing.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
        }

        public void OnBtnWing()
        {
            // The wing list is filled only when the panel is created. Reopening reuses the
            // existing items.
            if (wing == null)
            {
                wing = Asset.LoadPrefab(anchor.transform, "ui_lobby", "wing", true);
                // One wing_item a wing the game shows.
                foreach (int id in Wing.inst.GetAllWingIds())
                    Asset.LoadPrefab<WingItem>(wing.transform.Find("list/content"), "ui_lobby", "wing_item").SetItemData(id);
            }
            else
            {
                wing.gameObject.SetActive(true);
            }

            // Hides the other two panels if they exist, then applies the wing tab's highlight.
            if(forge != null) forge.gameObject.SetActive(false);
            if(changeGun != null) changeGun.gameObject.SetActive(false);
            labBtnWing1.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            labBtnWing2.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            labBtnGun1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            labBtnGun2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            labBtnForge1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            labBtnForge2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            btnWing.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_yellow");
            btnChangeGun.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
            btnForge.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
        }
    }
}
