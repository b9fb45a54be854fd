/*
 * Drives the pearl gift button: its progress slider, reward icon, countdown, and the animations
 * shown when fish drop pearls. PearlGiftData holds two task records. msgPearlGiftTaskInfo has the
 * count that is currently displayed, and fishCreatePearl has the count to reach. ShowAddAnim
 * tweens the slider from the first count to the second through SetNumProgress, then StopAddNumAnim
 * writes the target back. When a reward is claimed, UpdatePearlData rolls both records over to the
 * next task. A non-ballinko reward pops up and blocks animation until "lottery_reward_ani_finish"
 * arrives. A once-per-second countdown ends the activity and raises ZHENZHU_ACTIVITY_OVER.
 */
using System.Collections;
using System.Collections.Generic;
using Fish;
using Debugger;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PearlGiftBtn : MonoBehaviour {
    public GameObject precentObj;
    public GameObject activityOverObj;
    public Text showAddNumText;
    public Text showPrecent;
    public Slider _slider;
    GameObject sliderEffect;
    public TextMeshProUGUI countDownText;
    public GameObject sliderAddnumEffect;

    /// <summary>
    /// Popup loaded by OnBtnPearlGift during play; while it is set, progress changes are also sent
    /// as ZHENZHU_UPDATE_SLIDER.
    /// </summary>
    GameObject game_pearlActivity;
    bool hasListen = false;
    /// <summary>
    /// Target and start counts of the current slider tween; detalAdd is the step per 0.02 s tick
    /// and storeAdd the running value.
    /// </summary>
    float to = 0f;
    float from = 0f;
    float detalAdd = 0f;
    float storeAdd = 0f;
    int storeTime = 0;
    /// <summary>
    /// True while a non-ballinko reward popup is on screen; ShowAddAnim does nothing until
    /// CheckContinueSetNum clears it.
    /// </summary>
    bool storeOpenReward = false;

    string gzItemName { get; } = "gangzhu";
    public void OnBtnPearlGift() {
        BI.Inst.ReportBiJustOnce(120211);
        // In play, an expired activity (countdown at or below zero) is closed instead of opened.
        if (Game.playing) {
            if (PearlGiftData.inst.msgPearlGiftTaskInfo != null && PearlGiftData.inst.msgPearlGiftTaskInfo.countdown_sec <= 0) {
                activityOverObj.SetActive(false);
                if (game_pearlActivity) {
                    game_pearlActivity.SetActive(false);
                }
                EventCenter.Trigger("ZHENZHU_ACTIVITY_OVER");
                return;
            }
            game_pearlActivity = UIPopup.Load("ui_activity_pearlgift", "activity_pearlgift_game", false);
        } else {
            // Outside play, the "activity" resource group is synced first, and the lobby popup
            // opens only if that sync succeeds.
            Res.SyncGroups((f) => { }, (bool success) => {
                if (success) {
                    UIPopup.Load("ui_activity_pearlgift", "activity_pearlgift", false);
                }
            }, "activity");
        }
    }
    public void OnBtnGetCurrentReward() {
        // Claims the current task's reward by task id and hides the highlight frame shown when the
        // task completed.
        NetSender.FinishPearlTask("game", "peal_present_reward", PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.task_id);
        transform.Find("progress_bg/img_icon_bg/jinkuang").gameObject.SetActive(false);
    }
    private void Start() {
        // On first unlock, the button stays hidden while a collect effect flies to it, and
        // ShowIcon restores it 5 seconds later.
        if (FreeGuideMgr.inst.RemoveAndCheckFirstUnlock("DockFreePearlGift")) {
            GetComponent<Image>().enabled = false;
            GetComponent<Button>().enabled = false;
            var boxCollectIcon = Asset.LoadPrefab(transform, "ui_effect", "item_collect", true).GetComponent<GameEffectItemCollect>();
            boxCollectIcon.SrcBundle = "effect";
            boxCollectIcon.SrcPrefab = "ui_unlock_pearl00";
            boxCollectIcon.DstBundle = "effect";
            boxCollectIcon.DstPrefab = "ui_unlock_pearl01";
            boxCollectIcon.SrcPoint = boxCollectIcon.GetBeginPosition();
            boxCollectIcon.DstPoint = transform.position;
            boxCollectIcon.Play();
            Invoke("ShowIcon", 5f);
        }
    }
    private void ShowIcon() {
        GetComponent<Image>().enabled = true;
        GetComponent<Button>().enabled = true;
        RefrushPrecentUI();
    }
    private void OnEnable() {
        if (Global.currentScene == "game") {
            // isLeft is a static readonly false, so the right-side offsets are the ones applied.
            transform.localPosition = PearlGiftData.isLeft ? Vector3.zero : new Vector3(-40f, 0f, 0f);
            precentObj.transform.localPosition = PearlGiftData.isLeft ? new Vector3(150f, -4f, 0f) : new Vector3(-150f, -4f, 0f);
            activityOverObj.transform.Find("img_bg").localPosition = PearlGiftData.isLeft ? new Vector3(132f, -4f, 0f) : new Vector3(-132f, -4f, 0f);
            activityOverObj.SetActive(false);
            precentObj.SetActive(false);
            EventCenter.Listen("ZHENZHU_CREATE", CreateZhenzhu);
            EventCenter.Listen("ZHENZHU_FINISH_TASK", FinishZhenzhuTask);
            EventCenter.Listen("ZHENZHU_ENTER_FINISH_TASK", ShowAddAnim);
            EventCenter.Listen("lottery_reward_ani_finish", CheckContinueSetNum);
            EventCenter.Listen("ZHENZHU_UPDATE_TASK", RefrushPrecentUI);
            hasListen = true;
            RefrushPrecentUI();
        } else {
            precentObj.SetActive(false);
        }
    }
    /// <summary>
    /// Only the countdown repeat is cancelled here; activityOverObj is hidden whether or not
    /// listeners were registered.
    /// </summary>
    private void OnDisable() {
        if (hasListen) {
            EventCenter.Ignore("ZHENZHU_CREATE", CreateZhenzhu);
            EventCenter.Ignore("ZHENZHU_FINISH_TASK", FinishZhenzhuTask);
            EventCenter.Ignore("ZHENZHU_ENTER_FINISH_TASK", ShowAddAnim);
            EventCenter.Ignore("lottery_reward_ani_finish", CheckContinueSetNum);
            EventCenter.Ignore("ZHENZHU_UPDATE_TASK", RefrushPrecentUI);
            hasListen = false;
            CancelInvoke("PearlCountDownFunc");
        }
        activityOverObj.SetActive(false);
    }
    void CreateZhenzhu(params object[] arr) {
        // Unity's overloaded null check catches an event that arrives after this component was
        // destroyed.
        if (this == null) {
            return;
        }
        var fish = GameView.inst.GetFishByFishId(PearlGiftData.inst.fishCreatePearl.fish_id);
        var fishPos = Vector2.zero;
        // If the fish is no longer found, the pearls fly from Vector2.zero instead of from the
        // fish's UI position.
        if (fish == null) {
            NormalFishDrop(fishPos, PearlGiftData.inst.fishCreatePearl.drop_num);
        } else {
            fishPos = GameView.inst.GetFishPosUI(PearlGiftData.inst.fishCreatePearl.fish_id);
            NormalFishDrop(fishPos, PearlGiftData.inst.fishCreatePearl.drop_num);
        }
    }
    /// <summary>
    /// Flies between 1 and 5 pearl sprites to the parent's position, then adds the full drop count.
    /// For example, a drop of 3 flies 3 pearls and shows +3, while a drop of 12 flies 5 and shows
    /// +12. A drop of 0 or less does nothing.
    /// </summary>
    private void NormalFishDrop(Vector2 fishPos, float _dropNum) {
        if (Hall.pearl_res == "peal") {
            Audio.PlayEffect("activity_pearlgift_drop_pearl");
        }
        Vector2 from = fishPos;
        Vector2 to = new Vector2(transform.parent.localPosition.x, transform.parent.localPosition.y);
        int dropNum = (int)_dropNum;
        int numPearl = Mathf.Clamp((int)dropNum, 1, 5);
        if (dropNum > 0) {
            if (dropNum < 5) {
                GameEffect.inst.PearlFly(from, to, () => {
                    ShowAddAnim(numPearl);
                }, numPearl);
            } else {
                GameEffect.inst.PearlFly(from, to, () => {
                    ShowAddAnim(dropNum);
                }, numPearl);
            }
        }
    }
    private void BossDrop() {
        var fishPos = Vector2.zero;
        NormalFishDrop(fishPos, PearlGiftData.inst.fishCreatePearl.drop_num);
    }
    void FinishZhenzhuTask(params object[] arr) {
        if (!PearlGiftData.inst.msgPearlPresentReward.success) {
            return;
        }
        // Only the first reward entry is inspected.
        var itemName = PearlGiftData.inst.msgPearlPresentReward.rewards[0].name;
        if (itemName == gzItemName) {
            // A ballinko reward has no popup, so the data is rolled over and the animation runs
            // immediately.
            NetSender.SendBallInkoHeatProInfo(false);
            UpdatePearlData();
            ShowAddAnim();
        } else {
            List<MsgGiftItem> rewardItem = new List<MsgGiftItem>();
            MsgGiftItem item = new MsgGiftItem(Config.GetItemId(itemName), (long)PearlGiftData.inst.msgPearlPresentReward.rewards[0].count);
            rewardItem.Add(item);
            var rew = UIPopup.Load<GameRewardView>("ui_common", "reward_5", false);
            Asset.LoadPrefab(rew.transform.Find("GameObject/Image (2)"), "ui_effect", "gxhd_eff_yanhua", true);
            rew.ShowReward(rewardItem, null, false);
            Audio.StopEffect("reward");
            Audio.PlayEffect("get_reward_firework");
            // Blocks ShowAddAnim until the reward animation finishes and CheckContinueSetNum
            // resumes the progress.
            storeOpenReward = true;
        }
        // Runs on both paths, so on the ballinko path UpdatePearlData runs a second time after the
        // animation has started.
        UpdatePearlData();
    }
    public void ShowAddAnim(params object[] arr) {
        if (storeOpenReward) {
            return;
        }
        // The tween runs from the displayed count (from) to the fish-drop target (to).
        to = (float)PearlGiftData.inst.fishCreatePearl.taskInfo.current_peal_count;
        from = (float)PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.current_peal_count;
        ProgressUISet();
        var num = arr.Length == 0 ? 0 : (int)arr[0];
        // With no added number, the floating counter is cleared and the target is committed at
        // once. Otherwise PearlAddNum plays the number first and commits the target from its
        // callback.
        if (num == 0) {
            showAddNumText.GetComponent<PearlAddNum>().Clear();
            StopAddNumAnim(to);
        } else {
            showAddNumText.GetComponent<PearlAddNum>().AddNum(num, () => {
                StopAddNumAnim(to);
            });
        }
        if ((to - from) <= 0) {
            return;
        }
        precentObj.SetActive(true);
        // Splits the gap into duration/0.02 = 25 ticks; for example, from 10 to 35 gives 1 pearl
        // per tick over 0.5 s.
        detalAdd = (to - from) / (duration / 0.02f);
        storeAdd = from + 0f;
        sliderAddnumEffect.SetActive(false);
        // Toggling off then on restarts the slider effect from its beginning.
        sliderAddnumEffect.SetActive(true);
        InvokeRepeating("SetNumProgress", 0f, 0.02f);
    }
    void CheckContinueSetNum(params object[] arr) {
        if (PearlGiftData.inst.fishCreatePearl == null || PearlGiftData.inst.fishCreatePearl.taskInfo == null || this == null || PearlGiftData.inst.msgPearlGiftTaskInfo == null || PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo == null) {
            return;
        }
        // Resumes only after a reward popup set storeOpenReward; at other times this event is
        // ignored.
        if (!storeOpenReward) {
            return;
        }
        storeOpenReward = false;
        var obj = new Vector2(transform.parent.localPosition.x, transform.parent.localPosition.y);
        var rewardTask = PearlGiftData.inst.msgPearlPresentReward.task_info;
        if (rewardTask.items[0].name == gzItemName) {
            RefrushReward();
        } else {
            // A next-task reward that is not ballinko flies its item icon from Vector2.zero to the
            // button's parent before the progress refresh.
            FlyNextRewardItem(Vector2.zero, obj, Config.GetItemId(rewardTask.items[0].name), rewardTask.items[0].count);
            RefrushReward();
        }
    }
    void RefrushPrecentUI(params object[] arr) {
        if (PearlGiftData.inst.msgPearlGiftTaskInfo != null && PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo != null && this != null) {
            var taskInfo = PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo;
            ProgressUISet();
            // A completed task keeps the progress panel visible and shows the highlight frame. An
            // incomplete one hides the panel after 3 seconds.
            if (taskInfo.current_peal_count >= taskInfo.require_peal_count) {
                precentObj.SetActive(true);
                transform.Find("progress_bg/img_icon_bg/jinkuang").gameObject.SetActive(true);
            } else {
                precentObj.StopAllActions();
                precentObj.RunAction(GAction.Sequence(GAction.DelayTime(3), GAction.Hide()));
            }
            // Started only when not already running so repeated refreshes never run more than one countdown timer.
            if (!IsInvoking("PearlCountDownFunc")) {
                InvokeRepeating("PearlCountDownFunc", 0, 1f);
            }
        }
    }
    void SetNumProgress() {
        // Called every 0.02 s by InvokeRepeating from ShowAddAnim until storeAdd reaches to.
        storeAdd += detalAdd;
        if (storeAdd < to) {
            _slider.value = storeAdd / (float)PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count;
            if (sliderEffect == null) {
                sliderEffect = _slider.transform.Find("Fill Area/Fill/btnPearlGift_jdt01").gameObject;
            }
            sliderEffect.transform.localScale = new Vector3(_slider.value, 1, 1);
            showPrecent.text = $"{(int)storeAdd}/{(int)PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count}";
            if (game_pearlActivity != null) {
                EventCenter.Trigger("ZHENZHU_UPDATE_SLIDER", (int)storeAdd);
            }
        } else {
            CancelInvoke("SetNumProgress");
            // On finishing, a target at or above the requirement pins the slider to full and shows
            // require/require. Otherwise the target is stored as the displayed count.
            if (to >= (float)PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count) {
                _slider.value = 1;
                if (sliderEffect == null) {
                    sliderEffect = _slider.transform.Find("Fill Area/Fill/btnPearlGift_jdt01").gameObject;
                }
                sliderEffect.transform.localScale = new Vector3(_slider.value, 1, 1);
                showPrecent.text = $"{(int)PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count}/{(int)PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count}";
                if (game_pearlActivity != null) {
                    EventCenter.Trigger("ZHENZHU_UPDATE_SLIDER", (int)PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count);
                }
            } else {
                PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.current_peal_count = to;
                showPrecent.text = $"{(int)to}/{(int)PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count}";
                if (game_pearlActivity != null) {
                    EventCenter.Trigger("ZHENZHU_UPDATE_SLIDER", (int)storeAdd);
                }
            }
        }
    }
    void ProgressUISet() {
        if (PearlGiftData.inst.msgPearlGiftTaskInfo != null && PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo != null && this != null) {
            var taskInfo = PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo;
            // The slider value is the ratio of current to required pearls, and the fill effect is
            // scaled horizontally to match.
            _slider.value = taskInfo.current_peal_count / (float)(taskInfo.require_peal_count * 1f);
            if (sliderEffect == null) {
                sliderEffect = _slider.transform.Find("Fill Area/Fill/btnPearlGift_jdt01").gameObject;
            }
            sliderEffect.transform.localScale = new Vector3(_slider.value, 1, 1);
            showPrecent.text = $"{(int)taskInfo.current_peal_count}/{(int)taskInfo.require_peal_count}";
            if (game_pearlActivity != null) {
                EventCenter.Trigger("ZHENZHU_UPDATE_SLIDER", (int)taskInfo.current_peal_count);
            }

            var icon = transform.Find("progress_bg/icon").GetComponent<Image>();
            // The ballinko reward uses a fixed icon and the others use their configured icon; a
            // count of 1 or less hides the number label.
            icon.sprite = Asset.LoadSprite("atlas_icon", taskInfo.items[0].name == gzItemName ? "icon_ballinko" : Config.GetItemIcon(taskInfo.items[0].name));
            icon.transform.Find("txt_num").GetComponent<Text>().text = taskInfo.items[0].count <= 1 ? "" : Utils.AbbrWan(taskInfo.items[0].count);

            var desc = transform.Find("progress_bg/img_icon_bg").GetComponent<ActivityTipsPointer>();
            if (taskInfo.items[0].name == gzItemName) {
                desc.title = Config.Str("string_xingyuntanqiu");
                desc.desc = Config.Str("string_xingyuntanqiumiaoshu");
            } else {
                var ckpInfo = Utils.GetItem(taskInfo.items[0].name);
                if (ckpInfo != null) {
                    desc.title = Config.Str(ckpInfo.itemName);
                    desc.desc = Config.Str(ckpInfo.itemDesc);
                }
            }
            // These three item names override the icon chosen above, and the first one also
            // overrides the title.
            if (taskInfo.items[0].name == "item:13104") {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
                desc.title = Config.Str("string_kuangbao");
            } else if (taskInfo.items[0].name == "user:chip") {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_gold3");
            } else if (taskInfo.items[0].name == "user:diamond") {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond3");
            }
        }
    }
    /// <summary>
    /// Tween length in seconds used by ShowAddAnim to compute the per-tick step.
    /// </summary>
    float duration = 0.5f;

    /// <summary>
    /// Stops any tween, commits the final count as the displayed value, and redraws the UI from it.
    /// </summary>
    void StopAddNumAnim(float final) {
        CancelInvoke("SetNumProgress");
        PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.current_peal_count = final;
        RefrushPrecentUI();
    }
    void PearlCountDownFunc() {
        // Post-decrement: storeTime gets the value before this tick. For example, 3725 shows
        // "01:02:05" and leaves 3724 stored.
        storeTime = PearlGiftData.inst.msgPearlGiftTaskInfo.countdown_sec--;
        // Above one day, the text is still formatted but kept hidden.
        if (storeTime > 86400) {
            countDownText.gameObject.SetActive(false);
            countDownText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", storeTime / 3600, (storeTime / 60) % 60, storeTime % 60);
        } else if (storeTime > 0) {
            countDownText.gameObject.SetActive(true);
            countDownText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", storeTime / 3600, (storeTime / 60) % 60, storeTime % 60);
        } else {
            CancelInvoke("PearlCountDownFunc");
            precentObj.SetActive(false);
            activityOverObj.SetActive(true);
            StartCoroutine(ActivityEndFunc());
        }
    }
    IEnumerator ActivityEndFunc() {
        yield return new WaitForSeconds(5);
        activityOverObj.SetActive(false);
        if (game_pearlActivity) {
            game_pearlActivity.SetActive(false);
        }
        // DockPearlBankrupt listens for this event and hides itself.
        EventCenter.Trigger("ZHENZHU_ACTIVITY_OVER");
    }

    void RefrushReward() {
        ShowAddAnim();
    }

    void FlyNextRewardItem(Vector2 _from, Vector2 _to, int itemId, int itemCount) {
        GameEffectItemFly item = Asset.LoadPrefab<GameEffectItemFly>(GameEffect.inst.transform, "effect", "item_fly", true);
        item.ptFrom = _from;
        item.ptTo = _to;
        item.itemCount = itemCount;
        item.itemId = itemId;
        // Item ids 101, 102 and 103 fly at 130 units; every other id flies at 80.
        if (itemId == 101 || itemId == 102 || itemId == 103) {
            item._renderer.transform.localScale = new Vector2(130, 130);
        } else {
            item._renderer.transform.localScale = new Vector2(80, 80);
        }
    }

    /// <summary>
    /// Rolls both task records over to the next task from the reward message. The displayed count
    /// is reset to 0, while the target gets the new task's count. The next ShowAddAnim therefore
    /// animates from 0 up to the pearls carried over. Any pending drop is reset to 0.
    /// </summary>
    void UpdatePearlData() {
        var rewardData = PearlGiftData.inst.msgPearlPresentReward;
        var oldVal = rewardData.task_info.current_peal_count;
        PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count = rewardData.task_info.require_peal_count;
        PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.task_id = rewardData.task_info.task_id;
        PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.items = rewardData.task_info.items;
        if (PearlGiftData.inst.fishCreatePearl != null) {
            PearlGiftData.inst.fishCreatePearl.taskInfo.require_peal_count = rewardData.task_info.require_peal_count;
            PearlGiftData.inst.fishCreatePearl.taskInfo.task_id = rewardData.task_info.task_id;
            PearlGiftData.inst.fishCreatePearl.taskInfo.items = rewardData.task_info.items;
        } else {
            // If no fish-drop record exists yet, one is built from the reward's task info and
            // countdown.
            PearlGiftData.inst.fishCreatePearl = new MsgPearlGiftTaskInfo(rewardData.task_info, rewardData.countdown_sec, 0);
        }
        PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.current_peal_count = 0;
        PearlGiftData.inst.fishCreatePearl.taskInfo.current_peal_count = oldVal;
        PearlGiftData.inst.fishCreatePearl.drop_num = 0;
    }
}
