/*
 * A gift-package view that Shop loads for its gift tab. It requests the shelf data, builds one
 * ShopGiftItem per package from ShopGiftData, and rebuilds whenever get_gift_store fires. If the
 * creator sets scrollToCrystal, it also scrolls to one chosen package.
 */
using UnityEngine;

namespace Fish {
public class ShopGift : MonoBehaviour {
    public UIScrollView scrollView;
    // 是否滚动到钻石礼包位置
    public bool scrollToCrystal = false;

    private FmodSound.FmodSoundStudioEmitter soundHandler;

    void Start() {
        NetSender.SendFishMsg("game", "get_gift_store_shelves");
        OnEvtGiftStore();

        if (this.scrollToCrystal)
        {
            // The short delay lets the copied items settle before sizeDelta is read.
            Invoke ("ScrollToCrystal", 0.2f);
        }
        
        if (Game.isLzlAudioOpen && !GameSound.inst.playGiftSound)
        {
            GameSound.inst.playGiftSound = true;
            soundHandler = Audio.PlayEffect("linzhiling_activity_libao");
        }
    }

    /// <summary>
    /// The loop finds the index of the first package whose desc matches the fixed text; if none
    /// matches, i ends equal to Count. For example, i = 3 with sizeDelta.x = 1500 gives min(660,
    /// 654) = 654, so the x position becomes -654.
    /// </summary>
    private void ScrollToCrystal() 
    {
        int i = 0;
        var dataList = ShopGiftData.inst.packages;
        for (int max = dataList.Count; i < max; i++)
        {
            if (dataList [i].desc == "锻造水晶")
            {
                break;
            }
        }
        var rectTransform = this.scrollView.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(-Mathf.Min(rectTransform.sizeDelta.x - 840f, i * 218), rectTransform.anchoredPosition.y);
    }
    private void OnEnable() {
        EventCenter.Listen("get_gift_store", OnEvtGiftStore);
    }

    private void OnDisable() {
        if (soundHandler != null)
        {
            soundHandler.Stop();
        }
        
        EventCenter.Ignore("get_gift_store", OnEvtGiftStore);
    }

    /// <summary>
    /// If packages is still null, the current items are kept. Otherwise the view is cleared and
    /// rebuilt in list order.
    /// </summary>
    private void OnEvtGiftStore(object[] arr = null) {
        if (ShopGiftData.inst.packages == null) {
            return;
        }
        var dataList = ShopGiftData.inst.packages;

        scrollView.Clear(false);
        for (int i = 0, max = dataList.Count; i < max; i++) {
            scrollView.Copy(i).GetComponent<ShopGiftItem>().SetData(dataList[i]);
        }
        NetSender.SendFishMsg("game", "get_privilege_add_ratio_info");
    }
}
}
