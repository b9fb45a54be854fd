/*
 * Runs a gun picker panel. It builds one toggle per entry in Weapon.allGunList, then a list of
 * level toggles for the selected gun, and redraws the name, description, cannon preview and action
 * button from the selected gun and level. selectedGunCrgId, selectedGunIndex and selectedGunLevel
 * hold the shared state. Toggle callbacks change that state through OnSelectGun and OnSelectLevel.
 * Refresh also sets btnState, and OnBtn later chooses its action from it. Start must run
 * InitGunList before InitGunLevel, because the level list reads the gun id that InitGunList picks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 枪炮切换
    /// </summary>
    public class ChangeGun : MonoBehaviour
    {
        public Image gunName;
        public Image gunDescBg;
        public TMPro.TextMeshProUGUI gunDesc;
        public Transform gunBattery;
        public Transform gunList;
        public GameObject gunLevelRoot;
        public UIScrollView gunLevelScrollView;
        public Button btn;
        public Image btnImage;
        public Text btnText;

        /// <summary>
        /// Stays 1 unless InitGunList finds the equipped gun id in Weapon.allGunList.
        /// </summary>
        private int selectedGunCrgId = 1;
        private int selectedGunIndex = 0;
        private int selectedGunLevel = 1;

        /// <summary>
        /// Holds a value from 1 to 4 and is written only in Refresh's non-equipped branch. When the
        /// selection is already equipped, the old value remains, but the button is disabled.
        /// </summary>
        private int btnState = 1;

        void Start()
        {
            InitGunList();
            InitGunLevel();
            Refresh();

            // Subscribed after the first Refresh and removed in OnDestroy. These events only
            // redraw; they do not rebuild the level list.
            EventCenter.Listen("weapon_upgrade_new", OnEvtWeaponChanged);
            EventCenter.Listen("weapon_changed_view", OnEvtWeaponChanged);
        }

        void OnDestroy()
        {
            EventCenter.Ignore("weapon_upgrade_new", OnEvtWeaponChanged);
            EventCenter.Ignore("weapon_changed_view", OnEvtWeaponChanged);
        }

        /// <summary>
        /// The event payload is ignored.
        /// </summary>
        private void OnEvtWeaponChanged(object[] arr)
        {
            Refresh();
        }

        private void InitGunList()
        {
            ToggleGroup group = gunList.GetComponent<ToggleGroup>();
            for (int i = 0; i < Weapon.allGunList.Count; ++i)
            {
                GunItem gunItem = Asset.LoadPrefab<GunItem>(gunList.transform, "ui_lobby", "gun_item", true);
                gunItem.SetItemData(Weapon.allGunList[i]);

                // Each closure captures its own copy of the index, so every toggle reports its own
                // gun rather than the loop's final value.
                int ii = i;
                Toggle toggle = gunItem.GetComponent<Toggle>();
                toggle.group = group;
                toggle.onValueChanged.AddListener((value) =>
                {
                    // Toggle groups fire on both switch-off and switch-on. Only a switch-on for a
                    // different gun triggers OnSelectGun.
                    if (value && selectedGunIndex != ii)
                    {
                        OnSelectGun(ii);
                    }
                });
                if (Weapon.inst.gunCrgId == Weapon.allGunList[i])
                {
                    // Set before isOn below, so the listener's guard sees the same index and does
                    // not call OnSelectGun during setup.
                    selectedGunIndex = i;
                    selectedGunCrgId = Weapon.inst.gunCrgId;
                    toggle.isOn = true;
                }
            }

            // Scrolls by groups of three. For example, index 7 gives 7/3 - 1 = 1, so the offset is
            // 130. Indices 0 to 5 give 0.
            gunList.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Mathf.Max(0, selectedGunIndex / 3 - 1) * 130);
        }

        private void InitGunLevel()
        {
            // Reset on every call. If showLevel is not between 1 and maxLevel, the level stays 1
            // but no toggle is switched on.
            selectedGunLevel = 1;
            MsgWeaponCrg curWeapon = Weapon.inst.GetWeaponCrg(selectedGunCrgId);
            // Hidden when the gun has no data or only one level.
            if (curWeapon == null || curWeapon.maxLevel == 1)
            {
                gunLevelRoot.SetActive(false);
            }
            else
            {
                // For the equipped gun this shows the equipped level; for any other gun it shows
                // that gun's curLevel.
                int showLevel = selectedGunCrgId == Weapon.inst.gunCrgId ? Weapon.inst.gunLevel : curWeapon.curLevel;

                gunLevelRoot.SetActive(true);
                // Copy(i - 1) fills one slot per level, from index 0 up to maxLevel - 1.
                gunLevelScrollView.Clear(false);
                for (int i = 1; i <= curWeapon.maxLevel; ++i)
                {
                    int ii = i;
                    GameObject item = gunLevelScrollView.Copy((i - 1));
                    Toggle toggle = item.GetComponent<Toggle>();
                    // Switched off before the listener is attached, so the reset fires no
                    // callback.
                    toggle.isOn = false;
                    toggle.onValueChanged.AddListener((value) =>
                    {
                        if (value && selectedGunLevel != ii)
                        {
                            OnSelectLevel(ii);
                        }
                    });
                    item.transform.Find("Text").GetComponent<TMPro.TextMeshProUGUI>().text = string.Format("{0}{1}", i, Config.Str("string_jie"));
                    if (showLevel == i)
                    {
                        // Assigned before isOn, so the listener's guard blocks a call to
                        // OnSelectLevel.
                        selectedGunLevel = i;
                        toggle.isOn = true;
                    }
                }
                // Keeps the chosen level near the top. For example, level 5 gives (5 - 2) * 50 =
                // 150, and levels 1 and 2 give 0.
                gunLevelScrollView.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Mathf.Max(0, selectedGunLevel - 2) * 50);
            }
        }

        private void OnSelectGun(int index)
        {
            selectedGunIndex = index;
            selectedGunCrgId = Weapon.allGunList[index];
            // The level list is rebuilt first, so Refresh draws with a level that belongs to the
            // new gun.
            InitGunLevel();
            Refresh();
        }

        private void OnSelectLevel(int index)
        {
            selectedGunLevel = index;
            Refresh();
        }

        private void Refresh()
        {
            Config.Paotai entity = Config.GetPaotai(selectedGunCrgId);
            gunName.sprite = Asset.LoadSprite("atlas_gun", entity.name);

            // The literal text "null" in the config marks a gun without a description.
            if (entity.weapon_key == "null")
            {
                gunDescBg.gameObject.SetActive(false);
                gunDesc.text = "";
            }
            else
            {
                gunDescBg.gameObject.SetActive(true);
                gunDesc.text = Config.Str(entity.weapon_key).Replace("\\n", "\n");
                // For gun 109, when rareGunDict has a positive entry under "109", weapon2_key
                // replaces the normal description.
                if (selectedGunCrgId == 109 && Weapon.rareGunDict.ContainsKey("109") && Weapon.rareGunDict["109"] > 0) {
                    gunDesc.text = Config.Str(entity.weapon2_key).Replace("\\n", "\n");
                }
            }

            Utils.ClearChildren(gunBattery, true);
            // Tries a preview that does not depend on level first, without requiring it to exist.
            // Only if that fails does it load the per-level asset, for example "cannon_3_2" for
            // gun 3 at level 2.
            if (Asset.LoadPrefab(gunBattery, "ui_weapon", "cannon_" + selectedGunCrgId, false) == null)
            {
                string asset = string.Format("cannon_{0}_{1}", selectedGunCrgId, selectedGunLevel);
                Asset.LoadPrefab(gunBattery, "ui_weapon", asset, true);
            }

            //选中当前枪炮，而且等级也相同
            if (selectedGunCrgId == Weapon.inst.gunCrgId && selectedGunLevel == Weapon.inst.gunLevel)
            {
                btn.enabled = false;
                btnImage.SetGray();
                btnText.SetGray();
                btnText.text = Config.Str("string_yizhuangbei");
            }
            else
            {
                btn.enabled = true;
                btnImage.SetNormal();
                btnText.SetNormal();

                MsgWeaponCrg curWeapon = Weapon.inst.GetWeaponCrg(selectedGunCrgId);
                // Checked in order: locked gives state 1, an owned level gives 2, an affordable
                // next level gives 3, otherwise 4.
                if (!Weapon.inst.IsUnlocked(selectedGunCrgId))
                {
                    btnText.text = Config.Str("string_huoqu");
                    btnState = 1;
                }
                else if (selectedGunLevel <= curWeapon.curLevel)
                {
                    btnText.text = Config.Str("string_zhuangbei");
                    btnState = 2;
                }
                else
                {
                    if (curWeapon.CheckConsume())
                    {
                        btnText.text = Config.Str("string_sheng_jie");
                        btnState = 3;
                    }
                    else
                    {
                        btnText.text = Config.Str("string_huoqu");
                        btnState = 4;
                    }
                }
            }
        }

        /// <summary>
        /// Acts on the state left by the last Refresh. Any value outside 1 to 4 does nothing.
        /// </summary>
        public void OnBtn()
        {
            switch (btnState)
            {
                case 1:
                    OnBtnGetBattery();
                    break;
                case 2:
                    OnBtnChangeBattery();
                    break;
                case 3:
                    OnBtnUpgradeBattery();
                    break;
                case 4:
                    OnBtnGetItem();
                    break;
            }
        }

        private void OnBtnGetBattery()
        {
            Config.Paotai entity = Config.GetPaotai(selectedGunCrgId);
            MessageTip.Inst.Show(Config.Str(entity.obtain), 2);
        }

        private void OnBtnChangeBattery()
        {
            // Equipping is refused during a match while the laser or drill skill is active. A tip
            // is shown instead.
            if (Game.playing && Game.play.isSkillLaser)
            {
                MessageTip.Inst.Show(Config.Str("string_jigunagpaojieshuhoushiyong"), 2);
                return;
            }
            if (Game.playing && Game.play.isSkillDrill)
            {
                MessageTip.Inst.Show(Config.Str("string_zuantoupaojieshuhoushiyong"), 2);
                return;
            }

            NetSender.ChangeWeaponNew(selectedGunCrgId, selectedGunLevel);
        }

        private void OnBtnUpgradeBattery()
        {
            MsgWeaponCrg curWeapon = Weapon.inst.GetWeaponCrg(selectedGunCrgId);
            // Only curLevel + 1 can be upgraded. For example, with curLevel 2 and level 4
            // selected, the message names level 3.
            if (selectedGunLevel != curWeapon.curLevel + 1)
            {
                MessageBox.Inst.Show(string.Format(Config.Str("string_qingxianshengjie"), curWeapon.curLevel + 1));
            }
            else
            {
                // The request carries only the gun id. The server decides the target level.
                NetSender.SendFishMsg("game", "upgrade_new_battery", "batteryId", selectedGunCrgId);
            }
        }

        private void OnBtnGetItem()
        {
            MsgWeaponCrg curWeapon = Weapon.inst.GetWeaponCrg(selectedGunCrgId);
            Config.Item item = Config.GetItem(curWeapon.consumeItemId);
            // Shows the consume item's name and the amount given by nextLevelConsume.
            MessageBox.Inst.Show(string.Format(Config.Str("string_shengjiexuyao"), Config.Str(item.itemName), curWeapon.nextLevelConsume));
        }
    }
}
