/*
 * Drives one card of a nine-grid lottery. A tap raises evt_lottery_card_btn with cardIndex unless
 * isTouch is set, and ShowCardFlip plays the selected or other flip animation. SetCardData and
 * SetCardButtonInfo fill the amount, name and icon from Config for a grade and prize. SetCardData
 * also runs a timed sequence that awards the property, shrinks the card toward the player's seat
 * and removes it.
 */
using Fish;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 九宫格抽奖卡排
    /// </summary>
    public class LotteryCard : MonoBehaviour
    {
        public int cardIndex;
        public Animator ani;
        public Text num;
        public Image icon;
        public TextMeshProUGUI pName;
        public Dictionary<string, string> _nameDic = new Dictionary<string, string>();
        public Button cardBtn;
        public bool isTouch;
        public void SetCardData(int grade, string prize)
        {
            // The card's button object is removed before the prize is shown.
            Destroy(cardBtn.gameObject);
            //奖池的数量
            var res = Config.GetLottery(grade);
            num.text = Utils.MoneyFormat(Config.GetLotteryPrizeNum(grade, prize));
            // The name key is the prize type from Config, looked up in LotteryWindow._nameDic and
            // localized with Config.Str.
            pName.text = Config.Str(LotteryWindow._nameDic[Config.GetLotterPrize(grade, prize).ToString()]);
            icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetLotteryPrizeIcon(grade, prize));
            // The bomb icon always plays the effect; laser icons play it only when
            // Game.isLzlAudioOpen is true.
            if ((Game.isLzlAudioOpen && Config.GetLotteryPrizeIcon(grade, prize).StartsWith("icon_laser")) ||
                Config.GetLotteryPrizeIcon(grade, prize) == "icon_bomb")
            {
                Audio.PlayEffect("linzhiling_draw");
            }
            var type = Config.GetLotterPrize(grade, prize);
            Vector2 endPos = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));

            // Timeline: wait 2 s, fire event_add_property with LotteryWindow.evtId, then shrink to
            // zero while moving to the seat over 0.5 s. After another 3 s wait, the rating popup
            // opens when Rating.source is above 0, and the card removes itself.
            gameObject.RunAction(GAction.Sequence(
                 GAction.DelayTime(2),
                 //触发添加金币
                 GAction.CallFunc(() =>
                 {
                     EventCenter.Trigger(PropertyEvents.event_add_property, LotteryWindow.evtId);
                 }),
                 GAction.Spawn(GAction.ScaleTo(0.5f, 0f, 0f), GAction.MoveTo(0.5f, endPos)),
                 GAction.DelayTime(3),
                 GAction.CallFunc(() => {
                     if ((int)Rating.source > 0) {
                         UIPopup.Load("ui_rating", "rating");
                     }
                 }),
                 GAction.RemoveSelf()));
        }

        public void OnBtnCard()
        {
            if (isTouch)
            {
                return;
            }
            EventCenter.Trigger("evt_lottery_card_btn", cardIndex);
        }

        //这里要区分手机点击还是别人点击，如果手机点击则修改手机界面
        public void ShowCardFlip(bool isSelect)
        {
            // true plays the selected flip, false the other-player flip; both restart at time 0 on
            // layer 0.
            if (isSelect)
            {
                ani.Play("lottery_card_flip_select", 0, 0f);
            }
            else
            {
                ani.Play("lottery_card_flip_other", 0, 0f);
            }
        }
        public void SetCardButtonInfo(int grade, string prize)
        {
            //奖池的数量
            var res = Config.GetLottery(grade);
            num.text = Utils.MoneyFormat(Config.GetLotteryPrizeNum(grade, prize));
            pName.text = Config.Str(LotteryWindow._nameDic[Config.GetLotterPrize(grade, prize).ToString()]);
            icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetLotteryPrizeIcon(grade, prize));
            var type = Config.GetLotterPrize(grade, prize);
        }
    }
}
