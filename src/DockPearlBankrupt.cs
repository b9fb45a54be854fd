/*
 * Runs a lobby dock button that shows the pearl bankrupt gift offer while that offer is active. In
 * the game scene it registers event handlers and asks the table for gift info. Handlers show or
 * hide the dock, reopen the gift popup when the local seat goes bankrupt, and route the role-main
 * popup request. When the "bankrupt" event arrives, a flag is set and gift info is requested
 * again. The reply then reaches GetBkrptInfoSuccess, which opens the popup once and clears the
 * flag.
 */
using Debugger;
using Fish;

public class DockPearlBankrupt : Dock {
    private bool hasListen = false;
    /// <summary>
    /// Set by ShowPearlBankruptGift and cleared by GetBkrptInfoSuccess, so a bankruptcy opens the
    /// gift popup only once.
    /// </summary>
    private bool needOpenBankruptGiftBox = false;

    public DockPearlBankrupt() : base("ui_lobby", "btnPearlBankrupt", Position.Right, 11, false) { }

    /// <summary>
    /// During play the dock moves from the Right position given to the base constructor to
    /// LeftNext.
    /// </summary>
    void Start() {
        if (Game.playing) {
            pos = Dock.Position.LeftNext;
        }
    }
    void OnEnable() {
        // Listeners are registered only in the game scene, and hasListen records this so OnDisable
        // removes only what was added.
        if (Global.currentScene == "game") {
            EventCenter.Listen("ZHENZHU_BANKRUPT_GIFTINFO", ShowFunc);
            EventCenter.Listen("ZHENZHU_BANKRUPT_FINISH_GIFT", HideFunc);
            EventCenter.Listen("bankrupt", ShowPearlBankruptGift);
            EventCenter.Listen("ZHENZHU_SHOW_ROLEMAIN", ShowRoleMain);
            EventCenter.Listen("ZHENZHU_BANKRUPT_GIFTINFO", GetBkrptInfoSuccess);
            EventCenter.Listen("ZHENZHU_ACTIVITY_OVER", HideFunc);
            this.hasListen = true;
            NetSender.SendTableMsg("table_call2", "peal_present_discount_gift_info", new object[] { "mark_start", "1" });
        }
    }
    void OnDisable() {
        if (hasListen) {
            EventCenter.Ignore("ZHENZHU_BANKRUPT_GIFTINFO", ShowFunc);
            EventCenter.Ignore("ZHENZHU_BANKRUPT_FINISH_GIFT", HideFunc);
            EventCenter.Ignore("bankrupt", ShowPearlBankruptGift);
            EventCenter.Ignore("ZHENZHU_SHOW_ROLEMAIN", ShowRoleMain);
            EventCenter.Ignore("ZHENZHU_BANKRUPT_GIFTINFO", GetBkrptInfoSuccess);
            EventCenter.Ignore("ZHENZHU_ACTIVITY_OVER", HideFunc);
            hasListen = false;
        }
    }

    /// <summary>
    /// Shows the dock only when the offer is open, its countdown is still positive and a gift list
    /// has arrived.
    /// </summary>
    void ShowFunc(params object[] arr) {
        if (PearlGiftData.inst.msgPearBankruptGift.isOpen && PearlGiftData.inst.msgPearBankruptGift.countdown > 0 && PearlGiftData.inst.msgPearBankruptGift.giftList != null) {
            Show();
        }
    }

    void HideFunc(params object[] arr) {
        Hide();
    }

    void ShowPearlBankruptGift(params object[] arr) {
        // Reacts only to the local player's seat, and only while the pearl task countdown is
        // running.
        if (PearlGiftData.inst.msgPearlGiftTaskInfo != null && PearlGiftData.inst.msgPearlGiftTaskInfo.countdown_sec > 0 && (int)arr[0] == Game.seatId) {
            needOpenBankruptGiftBox = true;
            NetSender.SendTableMsg("table_call2", "peal_present_discount_gift_info");
        }
    }

    void ShowRoleMain(params object[] arr) {
        // While the pearl activity is running, the dole popup is not opened; the request is kept
        // as a flag in PearlGiftData instead.
        if (PearlGiftData.inst.msgPearlGiftTaskInfo != null && PearlGiftData.inst.msgPearlGiftTaskInfo.countdown_sec > 0) {
            PearlGiftData.inst.isNeedShowRoleMain = true;
        } else {
            UIPopup.Load("ui_dole", "dole_main", true);
        }
    }

    void GetBkrptInfoSuccess(params object[] arr) {
        if (needOpenBankruptGiftBox && PearlGiftData.inst.msgPearBankruptGift.isOpen) {
            needOpenBankruptGiftBox = false;
            UIPopup.Load("ui_activity_pearlgift", "activity_pearlgift_bankrupt", false);
            PearlGiftData.inst.isOpenBankruptGift = true;
        }
    }
}
