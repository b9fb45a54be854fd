/*
 * Shows one wing slot. SetItemData loads the wing picture from Config and sets the lock, equipped
 * and selection markers from Wing.inst. Clicking triggers "click_wing_item" with the slot's id.
 * Every enabled WingItem that receives it lights its selection only if the id is its own, and
 * rechecks whether it holds the dressed wing.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Fish
{
    public class WingItem : MonoBehaviour
    {
        private int _itemId;
        public Image _icon;
        public Image _selectLight;
        public Image _lock;
        public Image _equipment;
        
        public void SetItemData(int id)
        {
            _itemId = id;
            Config.ConfigWing item = Config.GetConfigWing(id);
            _icon.sprite = Asset.LoadSprite("atlas_wing", item.wingPicture);
            // A wing in effect is unlocked and marked if it is the dressed one, and its selection
            // light is left unchanged. Otherwise the lock shows and both the light and the marker
            // are turned off.
            if (Wing.inst.InEffect(id))
            {
                _lock.gameObject.SetActive(false);
                if (_itemId == Wing.inst.dressedWingId)
                {
                    _equipment.gameObject.SetActive(true);
                    return;
                }
                _equipment.gameObject.SetActive(false);
                return;
            }
            _lock.gameObject.SetActive(true);
            _selectLight.gameObject.SetActive(false);
            _equipment.gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            EventCenter.Listen("click_wing_item", OnEvtClickWingItem);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("click_wing_item", OnEvtClickWingItem);
        }

        private void OnEvtClickWingItem(params object[] arr)
        {
            int id = (int)arr[0];
            _selectLight.gameObject.SetActive(id == _itemId);
            _equipment.gameObject.SetActive(_itemId == Wing.inst.dressedWingId);
        }

        public void OnBtnItem()
        {
            EventCenter.Trigger("click_wing_item", _itemId);
        }
    }
}
