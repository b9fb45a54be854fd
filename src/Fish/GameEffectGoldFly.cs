using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Coins of a catch: the gain shows at the fish, then coins (more for bigger fish, at most
    /// 10) fly one after another to the seat; when the last lands the registered balance event
    /// (evtId) fires and the effect removes itself.
    /// </summary>
    public class GameEffectGoldFly : MonoBehaviour
    {
        [HideInInspector] public Vector2 ptFrom;
        [HideInInspector] public Vector2 ptTo;
        [HideInInspector] public int seatId;
        [HideInInspector] public long gold;
        [HideInInspector] public int fishValue;
        [HideInInspector] public float fishType;
        [HideInInspector] public int basicScoreConfig;
        [HideInInspector] public float goldDelayTime;
        [HideInInspector] public bool isRecovery;
        [HideInInspector] public int weaponId;
        [HideInInspector] public int evtId;

        /// <summary>One coin, copied for each coin that flies.</summary>
        public GameObject coin;
        public Text numberText;

        public const int maxCoins = 10;
        protected const float coinStep = 0.08f;
        protected const float flyTime = 0.6f;

        public virtual void Init()
        {
            ShowNumber(Utils.GetGainNumberString(gold));
            float time = FlyCoins(CoinCount());
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(time),
                GAction.CallFunc(OnLanded),
                GAction.RemoveSelf()));
            if (seatId == Game.seatId)
                Audio.PlayEffect("gold_fly");
        }

        protected int CoinCount()
        {
            return Mathf.Clamp(Mathf.Max(fishValue, (int)fishType + 1), 1, maxCoins);
        }

        protected void ShowNumber(string text)
        {
            if (numberText == null)
                return;
            numberText.text = text;
            numberText.transform.localPosition = ptFrom;
            numberText.gameObject.RunAction(GAction.Sequence(
                GAction.MoveBy(1f, new Vector2(0, 60)),
                GAction.Hide()));
        }

        /// <summary>
        /// Starts the coins and returns the time until the last one lands.
        /// </summary>
        protected float FlyCoins(int count)
        {
            if (coin == null)
                return goldDelayTime + flyTime;
            coin.SetActive(false);
            for (int i = 0; i < count; i++)
            {
                GameObject c = Instantiate(coin, transform);
                c.transform.localPosition = ptFrom + Random.insideUnitCircle * 40f;
                c.RunAction(GAction.Sequence(
                    GAction.DelayTime(goldDelayTime + coinStep * i),
                    GAction.Show(),
                    GAction.MoveTo(flyTime, ptTo),
                    GAction.RemoveSelf()));
            }
            return goldDelayTime + coinStep * count + flyTime;
        }

        protected virtual void OnLanded()
        {
            if (evtId > 0)
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
        }
    }
}
