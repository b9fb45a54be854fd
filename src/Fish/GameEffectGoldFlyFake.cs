using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Coins of a boss round that pay nothing by themselves (the boss settles the gain): they
    /// show the fish's score at the seat's multiple and fly to the seat or the boss panel; a round
    /// gain adds that value to the boss panel ("fake_gold").
    /// </summary>
    public class GameEffectGoldFlyFake : GameEffectGoldFly
    {
        [HideInInspector] public double fishScore;
        [HideInInspector] public bool isRoundGain;

        protected long FakeGold()
        {
            PlayerInfo player = Game.players != null ? Game.players.Get(seatId) : null;
            int multiple = player != null ? player.curWeapon.multiple : 1;
            return (long)(fishScore * multiple);
        }

        public override void Init()
        {
            ShowNumber(Utils.GetGainNumberString(FakeGold()));
            Fly();
        }

        protected void Fly()
        {
            float time = FlyCoins(CoinCount());
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(time),
                GAction.CallFunc(OnLanded),
                GAction.RemoveSelf()));
        }

        protected override void OnLanded()
        {
            if (isRoundGain)
                EventCenter.Trigger("fake_gold", FakeGold());
        }
    }
}
