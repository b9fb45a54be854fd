using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Show coins of the boss effects, which pay nothing (the boss settles the gain): rings of
    /// coins burst at points of the table and fly to the seat. isBoss makes them big, isShake
    /// shakes the screen. One per effect layer, made on first use.
    /// </summary>
    public class GameEffectFakeCoin : MonoBehaviour
    {
        private static GameEffectFakeCoin inst;

        public static GameEffectFakeCoin Inst()
        {
            if (inst == null)
                inst = GameEffect.inst.AddEffect<GameEffectFakeCoin>("fake_coin");
            return inst;
        }

        void OnDestroy()
        {
            if (inst == this)
                inst = null;
        }

        /// <summary>
        /// count rings around the table centre, spread over duration seconds.
        /// </summary>
        public void PlayFishPos(int seatId, float count, float duration, bool isBoss = false, bool isShake = false)
        {
            PlayFishPos(seatId, Vector2.zero, count, duration, isBoss, isShake);
        }

        /// <summary>
        /// count rings around a point (view space), spread over duration seconds.
        /// </summary>
        public void PlayFishPos(int seatId, Vector2 centerView, float count, float duration, bool isBoss = false, bool isShake = false)
        {
            Vector2 center = Position.View2UI(centerView);
            int n = Mathf.Max(1, Mathf.RoundToInt(count));
            for (int i = 0; i < n; i++)
            {
                Vector2 pos = center + Random.insideUnitCircle * 150f;
                PlayCoinEffect(seatId, duration * i / n, pos, isBoss, isShake && i == 0);
            }
        }

        /// <summary>
        /// A columns x rows grid of rings, spacing apart, centred on the table.
        /// </summary>
        public void PlayAveragePos(int seatId, int columns, int rows, float spacing, bool isBoss = false, bool isShake = false)
        {
            int i = 0;
            for (int c = 0; c < columns; c++)
            {
                for (int r = 0; r < rows; r++)
                {
                    Vector2 pos = new Vector2((c - (columns - 1) * 0.5f) * spacing, (r - (rows - 1) * 0.5f) * spacing);
                    PlayCoinEffect(seatId, 0.05f * i, pos, isBoss, isShake && i == 0);
                    i++;
                }
            }
        }

        public void PlayRandomPosRingSingle(int seatId, Vector2 posUI, float delay, bool isBoss = false, bool isShake = false)
        {
            PlayCoinEffect(seatId, delay, posUI, isBoss, isShake);
        }

        /// <summary>
        /// One ring at a UI point after delay; its coins then fly to the seat.
        /// </summary>
        public void PlayCoinEffect(int seatId, float delay, Vector2 posUI, bool isBoss = false, bool isShake = false)
        {
            Vector2 seatPos = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delay),
                GAction.CallFunc(() =>
                {
                    GameObject ring = Asset.LoadPrefab(transform, "effect", "fake_coin_ring", false);
                    if (ring == null)
                        return;
                    ring.transform.localPosition = posUI;
                    if (isBoss)
                        ring.transform.localScale = Vector3.one * 1.5f;
                    ring.RunAction(GAction.Sequence(
                        GAction.DelayTime(0.5f),
                        GAction.MoveTo(0.6f, seatPos),
                        GAction.RemoveSelf()));
                    if (isShake)
                        GameEffect.inst.ScreenShake_1();
                })));
        }
    }
}
