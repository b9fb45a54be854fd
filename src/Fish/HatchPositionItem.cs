using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    // Token: 0x0200151E RID: 5406
    public class HatchPositionItem : MonoBehaviour
    {
        // Token: 0x06008690 RID: 34448 RVA: 0x003F23E0 File Offset: 0x003F05E0
        private void Awake()
        {
            // Slots start in the locked look until SetData supplies a pit.
            SetLock();
            btnOpen = base.transform.Find("Button").gameObject;
            base.transform.Find("Button").GetComponent<Button>().onClick.AddListener(OnClickPositionButton);
        }

        // Token: 0x06008691 RID: 34449 RVA: 0x003F2437 File Offset: 0x003F0637
        private void OnEnable()
        {
            EventCenter.Listen("hatch_get_hatch_reward", OnEvtDelPosition);
        }

        // Token: 0x06008692 RID: 34450 RVA: 0x003F244A File Offset: 0x003F064A
        private void OnDisable()
        {
            EventCenter.Ignore("hatch_get_hatch_reward", OnEvtDelPosition);
        }

        // Token: 0x06008693 RID: 34451 RVA: 0x003F245D File Offset: 0x003F065D
        private void OnEvtDelPosition(params object[] arr)
        {
        }

        // Token: 0x06008694 RID: 34452 RVA: 0x003F24E0 File Offset: 0x003F06E0
        public void SetData(HatchPit hatchPit)
        {
            lockImg.SetActive(false);
            openEffect.SetActive(false);
            _hatch = hatchPit;
            btnAcc.SetActive(false);
            if (hatchPit.eggId == 0)
            {
                CancelInvoke("Tick");
                btnOpen.SetActive(false);
                eggName.sprite = Asset.LoadSprite("atlas_hatch", "hatch_vacancy");
                eggName.SetNativeSize();
                emptyPit.SetActive(false);
                return;
            }
            btnOpen.SetActive(true);
            egg.sprite = Asset.LoadSprite("atlas_hatch", GetEggIcon());
            // The shake sequence loops forever with a random pause of 1 to 19 whole seconds, since
            // int Range excludes the upper bound. Nothing here stores or kills it.
            var shakeSequence = DOTween.Sequence();
            shakeSequence.Append(egg.transform.DOShakePosition(1f, 1f, 10));
            shakeSequence.AppendInterval((float)UnityEngine.Random.Range(1, 20));
            shakeSequence.SetLoops(-1);
            btnImg.sprite = Asset.LoadSprite("atlas_hatch", (hatchPit.left == 0L) ? "hatch_open" : "hatch_destruction");
            emptyPit.SetActive(true);
            if (hatchPit.left == 0L)
            {
                openEffect.SetActive(true);
                btnAcc.SetActive(false);
            }
            Hatch.Instance.AddEggEffect(egg.transform, hatchPit.eggId);
            eggName.sprite = Asset.LoadSprite("atlas_hatch", GetEggName());
            eggName.SetNativeSize();
            SetStar(hatchPit.eggId);
            // The remaining seconds are turned into an absolute end time, so ticks recompute from
            // the clock instead of counting down.
            hatchEndTime = _hatch.left + Utils.GetTimeStamp();
            var num = hatchPit.eggId / 1000;
            matureInfo = Hatch.Instance.GetMatureInfo(num);
            // Stops any earlier ticker before SetData is applied again, so two tickers never run
            // at once.
            CancelInvoke("Tick");
            if (_hatch.left == 0L)
            {
                labTime.text = "可孵化";
                proBar.fillAmount = 1f;
                return;
            }
            btnAcc.SetActive(true);
            labTime.text = Utils.FormatCountdown(_hatch.left);
            // The bar treats cost_count as the total seconds: with cost 600 and 150 left, fill is
            // 450 / 600 = 0.75.
            proBar.fillAmount = (matureInfo.cost_count - 1f * _hatch.left) / matureInfo.cost_count;
            InvokeRepeating("Tick", 1f, 1f);
        }

        // Token: 0x06008695 RID: 34453 RVA: 0x003F26B8 File Offset: 0x003F08B8
        public void OnBtnAcc()
        {
            if (_hatch != null)
            {
                // The speed-up price is whole minutes rounded up plus one: 125 seconds gives 3,
                // and 120 seconds also gives 3.
                var num = _hatch.left / 60L + 1L;
                UIPopup.Load<HatchBuyTip>("ui_hatch", "hatch_buy_tip", false).Init((int)num, "acc", _hatch.pos);
            }
        }

        // Token: 0x06008696 RID: 34454 RVA: 0x003F26FC File Offset: 0x003F08FC
        private void SetStar(int eggId)
        {
            var num = eggId / 1000;
            for (var i = star.Length - 1; i >= 0; i--)
            {
                if (i < num)
                {
                    star[i].gameObject.SetActive(true);
                }
                else
                {
                    star[i].gameObject.SetActive(false);
                }
            }
        }

        // Token: 0x06008697 RID: 34455 RVA: 0x003F2750 File Offset: 0x003F0950
        private void SetLock()
        {
            emptyPit.SetActive(false);
            eggName.sprite = Asset.LoadSprite("atlas_hatch", "hatch_vacancy_not_unlocked");
            eggName.SetNativeSize();
            btnImg.sprite = Asset.LoadSprite("atlas_hatch", "hatch_lock");
            btnImg.SetNativeSize();
        }

        // Token: 0x06008698 RID: 34456 RVA: 0x003F27A9 File Offset: 0x003F09A9
        private void OnClickPositionButton()
        {
            if (_hatch == null)
            {
                OnBtnUnclock();
                return;
            }
            // Clicking a ready egg claims it, and clicking a hatching egg asks to destroy it.
            // Empty slots do nothing.
            if (_hatch.eggId != 0 && _hatch.eggId > 0)
            {
                if (_hatch.left == 0L)
                {
                    OnBtnGetReward();
                    return;
                }
                MessageBox.Inst.Show(new MessageCallback(OnBtnDestroy), null, "您确定要销毁这个蛋吗");
            }
        }

        // Token: 0x06008699 RID: 34457 RVA: 0x003F27E8 File Offset: 0x003F09E8
        private void OnBtnUnclock()
        {
            // There are at most 8 slots. Unlock prices are indexed from the count minus 2, so with
            // 3 slots index 1 is used; this assumes at least 2 slots exist.
            if (Hatch.Instance.hatchPits.Count >= 8)
            {
                return;
            }
            var index = Hatch.Instance.hatchPits.Count - 2;
            var conch_count = Hatch.Instance.unclockHatchPosConfigs[index].conch_count;
            UIPopup.Load<HatchBuyTip>("ui_hatch", "hatch_buy_tip", false).InitUnlock(conch_count, "unlock", 0);
        }

        // Token: 0x0600869A RID: 34458 RVA: 0x003F27BB File Offset: 0x003F09BB
        private void OnBtnDestroy()
        {
            NetSender.GetDelHatchPosition(_hatch.pos);
        }

        // Token: 0x0600869B RID: 34459 RVA: 0x003F285A File Offset: 0x003F0A5A
        private void OnBtnPut()
        {
        }

        // Token: 0x0600869C RID: 34460 RVA: 0x003F2870 File Offset: 0x003F0A70
        private void OnBtnGetReward()
        {
            NetSender.GetHatchRewards(_hatch.pos, false);
        }

        // Token: 0x0600869D RID: 34461 RVA: 0x003F2880 File Offset: 0x003F0A80
        private string GetEggIcon()
        {
            return Config.GetItemIcon(Config.GetConfigEggId(_hatch.eggId));
        }

        // Token: 0x0600869E RID: 34462 RVA: 0x003F28A7 File Offset: 0x003F0AA7
        private string GetEggName()
        {
            // Non-positive ids fall back to the tier-1 name.
            if (_hatch.eggId <= 0)
            {
                return "hatch_mysterious_egg_1";
            }
            return string.Format("hatch_mysterious_egg_{0}", _hatch.eggId / 1000);
        }

        // Token: 0x0600869F RID: 34463 RVA: 0x003F28E8 File Offset: 0x003F0AE8
        private void Tick()
        {
            if (matureInfo == null)
            {
                CancelInvoke("Tick");
            }
            else
            {
                // The fill uses the previous tick's left value, so it trails the label by one
                // second.
                proBar.fillAmount = (matureInfo.cost_count - 1f * _hatch.left) / matureInfo.cost_count;
                var timeStamp = Utils.GetTimeStamp();
                var num = hatchEndTime - timeStamp;
                // left is written back, so later clicks and speed-up pricing use the live value.
                // It stops at zero.
                _hatch.left = Math.Max(num, 0L);
                if (num > 0L)
                {
                    labTime.text = Utils.FormatCountdown(num);
                }
                else
                {
                    proBar.fillAmount = 1f;
                    CancelInvoke("Tick");
                    labTime.text = "可孵化";
                    openEffect.SetActive(true);
                    btnAcc.SetActive(false);
                    // The button test checks left == 0, which holds after expiry since left stops
                    // at zero.
                    btnImg.sprite = Asset.LoadSprite("atlas_hatch", (_hatch.left == 0L) ? "hatch_open" : "hatch_destruction");
                }
            }
        }
        
        // Token: 0x040073D1 RID: 29649
        [HideInInspector]
        public HatchPit _hatch;
        
        // Token: 0x040073D7 RID: 29655
        public GameObject emptyPit;

        // Token: 0x040073D8 RID: 29656
        public Image btnImg;

        // Token: 0x040073D9 RID: 29657
        public Image eggName;

        // Token: 0x040073DA RID: 29658
        public Image egg;

        // Token: 0x040073DB RID: 29659
        public GameObject lockImg;

        // Token: 0x040073DC RID: 29660
        public Image proBar;

        // Token: 0x040073DD RID: 29661
        public Text labTime;

        // Token: 0x040073DE RID: 29662
        public Image[] star;

        // Token: 0x040073DF RID: 29663
        public long hatchEndTime;

        // Token: 0x040073E0 RID: 29664
        private MatureInfo matureInfo;

        // Token: 0x040073E1 RID: 29665
        public GameObject openEffect;

        // Token: 0x040073E2 RID: 29666
        public GameObject btnAcc;

        // Token: 0x040073E3 RID: 29667
        private GameObject btnOpen;
    }
}
