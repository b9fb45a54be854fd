/*
 * Shows one gun slot in a selection list. SetItemData loads the gun's icon from Config.GetPaotai
 * and sets the lock and equipped markers from Weapon.inst. While the slot is enabled, each
 * "weapon_changed_view" event updates only the equipped marker, so the lock stays as SetItemData
 * left it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GunItem : MonoBehaviour
    {
        public Image _icon;
        public Image _selectLight;
        public Image _lock;
        public Image _equipment;

        private int gunId;
        
        public void SetItemData(int gun_Id)
        {
            gunId = gun_Id;
            Config.Paotai item = Config.GetPaotai(gun_Id);
            _icon.sprite = Asset.LoadSprite("atlas_weapon", item.weapon_icon);
            _lock.gameObject.SetActive(!Weapon.inst.IsUnlocked(gun_Id));
            _equipment.gameObject.SetActive(gun_Id == Weapon.inst.gunCrgId);
        }
        
        private void OnEnable()
        {
            EventCenter.Listen("weapon_changed_view", OnEvtWeaponChanged);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("weapon_changed_view", OnEvtWeaponChanged);
        }
        
        void OnEvtWeaponChanged(params object[] arr)
        {
            _equipment.gameObject.SetActive(gunId == Weapon.inst.gunCrgId);
        }
        
    }
}
