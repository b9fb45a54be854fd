/*
 * Drives one incubation slot through four looks: locked, empty, incubating with a countdown, or
 * ready to open. Awake shows the locked look and wires the slot button, and SetData then switches
 * to the empty or egg look from a HatchPit. While incubating, a once-a-second Tick recomputes the
 * remaining time from an end timestamp, writes it back into the pit and flips the slot to ready at
 * zero. The one button unlocks when no pit is set, opens a ready egg, or asks to confirm
 * destroying an incubating one. Requests go to the server through NetSender.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    public class HatchPositionItem : MonoBehaviour
    {
        private void Awake()
        {
            SetLock();
            // Awake throws if the prefab has no child named Button.
            btnOpen = base.transform.Find("Button").gameObject;
            base.transform.Find("Button").GetComponent<Button>().onClick.AddListener(OnClickPositionButton);
        }

        private void OnEnable()
        {
            EventCenter.Listen("hatch_get_hatch_reward", OnEvtDelPosition);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("hatch_get_hatch_reward", OnEvtDelPosition);
        }

        private void OnEvtDelPosition(params object[] arr)
        {
        }

        public void SetData(HatchPit hatchPit)
        {
            lockImg.SetActive(false);
            openEffect.SetActive(false);
            _hatch = hatchPit;
            btnAcc.SetActive(false);
            // An eggId of 0 means an empty pit; stopping Tick keeps an earlier egg's countdown
            // from writing into this slot.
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
            // Each loop shakes for 1 s, then waits a whole number of seconds from 1 to 19, fixed
            // when the sequence is built, because the int overload of Random.Range excludes its
            // upper bound.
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
            // The end time is fixed now from the seconds left, so Tick measures against the clock
            // instead of counting down: left 90 at timestamp 1000 gives an end of 1090.
            hatchEndTime = _hatch.left + Utils.GetTimeStamp();
            var num = hatchPit.eggId / 1000;
            matureInfo = Hatch.Instance.GetMatureInfo(num);
            // Cancelling before a possible restart means repeated SetData calls never stack two
            // ticks.
            CancelInvoke("Tick");
            if (_hatch.left == 0L)
            {
                labTime.text = "可孵化";
                proBar.fillAmount = 1f;
                return;
            }
            btnAcc.SetActive(true);
            labTime.text = Utils.FormatCountdown(_hatch.left);
            // Progress measures left in the same units as cost_count: cost 600 with left 150 gives
            // (600-150)/600 = 0.75.
            proBar.fillAmount = (matureInfo.cost_count - 1f * _hatch.left) / matureInfo.cost_count;
            InvokeRepeating("Tick", 1f, 1f);
        }

        public void OnBtnAcc()
        {
            if (_hatch != null)
            {
                // The speed-up price is whole minutes left plus one: 150 s gives 150/60+1 = 3, and
                // 0 s still gives 1.
                var num = _hatch.left / 60L + 1L;
                UIPopup.Load<HatchBuyTip>("ui_hatch", "hatch_buy_tip", false).Init((int)num, "acc", _hatch.pos);
            }
        }

        private void SetStar(int eggId)
        {
            var num = eggId / 1000;
            // Stars shown equal the tier eggId / 1000: eggId 3002 lights stars 0 to 2 and hides
            // the rest.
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

        private void SetLock()
        {
            emptyPit.SetActive(false);
            eggName.sprite = Asset.LoadSprite("atlas_hatch", "hatch_vacancy_not_unlocked");
            eggName.SetNativeSize();
            btnImg.sprite = Asset.LoadSprite("atlas_hatch", "hatch_lock");
            btnImg.SetNativeSize();
        }

        private void OnClickPositionButton()
        {
            if (_hatch == null)
            {
                OnBtnUnclock();
                return;
            }
            // Only positive egg ids act here; a zero id does nothing.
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

        private void OnBtnUnclock()
        {
            // There are at most 8 pits. The unlock price index is count - 2, so 3 pits read config
            // entry 1, and this assumes at least 2 pits exist.
            if (Hatch.Instance.hatchPits.Count >= 8)
            {
                return;
            }
            var index = Hatch.Instance.hatchPits.Count - 2;
            var conch_count = Hatch.Instance.unclockHatchPosConfigs[index].conch_count;
            UIPopup.Load<HatchBuyTip>("ui_hatch", "hatch_buy_tip", false).InitUnlock(conch_count, "unlock", 0);
        }

        private void OnBtnDestroy()
        {
            NetSender.GetDelHatchPosition(_hatch.pos);
        }

        private void OnBtnPut()
        {
        }

        private void OnBtnGetReward()
        {
            NetSender.GetHatchRewards(_hatch.pos, false);
        }

        private string GetEggIcon()
        {
            return Config.GetItemIcon(Config.GetConfigEggId(_hatch.eggId));
        }

        private string GetEggName()
        {
            // A non-positive id falls back to the tier-1 name sprite; otherwise the tier picks it,
            // so 4001 gives hatch_mysterious_egg_4.
            if (_hatch.eggId <= 0)
            {
                return "hatch_mysterious_egg_1";
            }
            return string.Format("hatch_mysterious_egg_{0}", _hatch.eggId / 1000);
        }

        private void Tick()
        {
            // A null mature info stops the ticking; otherwise the bar uses the left value from the
            // previous tick before it is refreshed below.
            if (matureInfo == null)
            {
                CancelInvoke("Tick");
            }
            else
            {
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
        
        [HideInInspector]
        public HatchPit _hatch;
        
        public GameObject emptyPit;

        public Image btnImg;

        public Image eggName;

        public Image egg;

        public GameObject lockImg;

        public Image proBar;

        public Text labTime;

        public Image[] star;

        public long hatchEndTime;

        private MatureInfo matureInfo;

        public GameObject openEffect;

        public GameObject btnAcc;

        private GameObject btnOpen;
    }
}
