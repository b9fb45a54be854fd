/*
 * Runs a popup for one fixed product. Start plays an intro animation, then a looping one, and may
 * play a sound once. The buy button either charges through StoreEx or, after a confirmation box,
 * spends the held conch balance. A "penny_charge_success" event, heard only while the component is
 * enabled, closes the window. Closing can reopen the shop with the type given earlier through
 * SetShopInfo.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using EventType = Spine.EventType;

namespace Fish
{
    public class FirstChargeNewer : WindowBase
    {
        public Animation ani;
        private string pennyStr2;
        
        /// <summary>
        /// Set through SetShopInfo; when true, OnBtnClose reopens the shop with shopType before the
        /// window is destroyed.
        /// </summary>
        public bool isShowShop;
        public string shopType;

        FmodSound.FmodSoundStudioEmitter soundHandler;
        // Start is called before the first frame update
        void Start()
        {
            // Assigned in Start rather than at the declaration, so both purchase paths depend on
            // Start having run first.
            pennyStr2 = "TY28P000110102";
            ani.Play("charge");
            ani.PlayQueued("charge_loop");
            // The shared flag is set before the sound plays, so later instances skip the sound
            // while the flag stays set.
            if (Game.isLzlAudioOpen && !GameSound.inst.playFirstChargeSound)
            {
                GameSound.inst.playFirstChargeSound = true;
                soundHandler = Audio.PlayEffect("linzhiling_activity_charge");
            }
        }

        private void OnEnable()
        {
            EventCenter.Listen("penny_charge_success", OnEvtChargeSuccess);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("penny_charge_success", OnEvtChargeSuccess);
        }

        public void OnBtnClose()
        {
            if (isShowShop)
            {
                Shop.ShowWindow(shopType,false);
            }
            Destroy(gameObject);
        }

        private void OnEvtChargeSuccess(params object[] arr)
        {
            NetSender.ChangeWeapon(100);
            Destroy(gameObject);
        }
        
        public void OnBtnBuy()
        {
            // A balance under 10, the amount passed to Buy, leads to a direct purchase when
            // certified. Without certification it shows a prompt and closes the window. A balance
            // of 10 or more asks to spend it instead.
            if (HandlerPlayerProperty.inst.conch < 10)
            {
                if (Certificate.inst.isCertification == true)
                {
                    StoreEx.inst.Buy(pennyStr2, "", "首充礼包", 10);
                }
                else
                {
                    EventCenter.Trigger("certification_tip", 2);
                    Destroy(gameObject);
                }
            }
            else
            {
                MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_xiaohaodianquanduihuan"), 10,"","首充礼包"));
            }
        }
        
        void DoOrderTransaction()
        {
            NetSender.OrderTransaction(pennyStr2);
        }
        
        public void SetShopInfo(bool isShow, string type)
        {
            isShowShop = isShow;
            shopType   = type;
        }
    }
}
