/*
 * Shared state for the pearl gift activity, held in the static inst object. PearlGiftBtn and
 * DockPearlBankrupt read and update these task, reward and bankrupt-gift messages and flags.
 */
using Fish;
using UnityEngine;

public class PearlGiftData : object {
    public static readonly bool isLeft = false;
    public static PearlGiftData inst = new PearlGiftData();

    public bool isShowDock = false;
    public int lobbyCountDown = 0;
    public MsgPearlGiftTaskInfo msgPearlGiftTaskInfo = null;
    /// <summary>
    /// Holds the target pearl count that PearlGiftBtn animates toward; msgPearlGiftTaskInfo holds
    /// the displayed one.
    /// </summary>
    public MsgPearlGiftTaskInfo fishCreatePearl = null;
    public bool storeBossDrop = false;
    public float bossDropNum = 0f;
    public MsgPearlPresentReward msgPearlPresentReward = null;
    public MsgPearlBankruptGift msgPearBankruptGift = null;
    public MsgPearlBankruptFreeGift msgPearlBankruptFreeGift = null;
    public bool isOpenBankruptGift = false;
    public bool isNeedShowRoleMain = false;
}
