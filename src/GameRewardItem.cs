/*
 * One reward slot. SetItemData fills the amount text, icon and item type from a gift item and
 * picks the property event id. When the slot is disabled, it fires event_add_property with that
 * id. GameRewardView reads itemType to decide where the icon flies.
 */
using UnityEngine;
using UnityEngine.UI;
using Fish;

public class GameRewardItem : MonoBehaviour
{
    public enum ItemType
    {
        gold,
        diamond,
        medal,
        item
    }
    
    private long count = 0;
    public Image icon;
    public Text num;
    public ItemType itemType;
    private int evtId;
    private Config.Item itemInfo;
    public GameObject lightCheng;
    public GameObject lightZi;

    public void SetItemData(MsgGiftItem itm)
    {
        num.text = Utils.MoneyFormat(itm._count, 7).ToString();
        count = itm._count;
        // Items 3901 to 3911 show a duration instead of an amount. A count of 999999 or more shows
        // "永久"; otherwise the count is divided by 24 with integer division, so 72 shows "3天" and
        // 30 shows "1天".
        if (itm._id >= 3901 && itm._id <= 3911)
        {
            if (count >= 999999)
            {
                num.text = "永久";
            }
            else {
                num.text = (count/24).ToString()+"天";
            }
        }

        Debug.Log("lucky GameRewardItem . evtId:" + itm._evtId);
        //服务器端下发evtId的情况，直接采用下发的数据。服务器端搂了的情况，evtId为-1，自动下发
        if (itm._evtId != -1)
        {
            // When the server sends -2, the id is stored as -1 and no new event is registered.
            if (itm._evtId == -2)
            {
                evtId = -1;
            }
            else
            {
                evtId = itm._evtId;
            }
        }
        else
        {
            evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(6, count, itm._id);
        }
        if (itm._id == 101)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", "icon_gold5");
            itemType = ItemType.gold;
        }
        else if (itm._id == 102)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
            itemType = ItemType.diamond;
        }
        else if (itm._id == 103)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", "icon_medal");
            itemType = ItemType.medal;
        }
        else if (itm._id == 3104)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
            itemType = ItemType.medal;
        }
        else if (Config.GetItem(itm._id) != null)
        {
            itemInfo = Config.GetItem(itm._id);
            Sprite sprite = Asset.LoadSprite("atlas_icon", itemInfo.icon);
            // Falls back to the big icon when the atlas has no small one. An id that matches no
            // branch keeps its previous icon and type.
            if (sprite == null)
            {
                sprite = Asset.LoadSprite("atlas_icon", itemInfo.bigIcon);
            }
            icon.sprite = sprite; 
            itemType = ItemType.item;
        }
        icon.transform.localScale = new Vector3(0.8f, 0.8f, 1);
    }

    private void OnDisable()
    {
        // Fires on every disable, so the property addition is signalled when the slot is hidden or
        // destroyed.
        EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
    }
}
