using System;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The bomb dropped by fish 1402 ("sbomb_get"): it sits where the fish died and bursts
    /// burstTimes times; each "sbomb_burst" (seat, location, gain) blows up once and shows the
    /// gain, and the last one removes it.
    /// </summary>
    public class GameEffectBomb : MonoBehaviour
    {
        int seatId;
        int burstsLeft;
        GameObject bomb;

        public void Init(long seatId, Vector2 fishPos, long burstTimes, long fishId, int fishResId)
        {
            this.seatId = (int)seatId;
            burstsLeft = (int)burstTimes;
            bomb = Asset.LoadPrefab(transform, "effect", fishResId + "_sbomb", true);
            if (bomb != null)
                bomb.transform.localPosition = fishPos;
        }

        void OnEnable()
        {
            EventCenter.Listen("sbomb_burst", OnEventBurst);
        }

        void OnDisable()
        {
            EventCenter.Ignore("sbomb_burst", OnEventBurst);
        }

        void OnEventBurst(object[] arr)
        {
            if (Convert.ToInt32(arr[0]) != seatId)
                return;
            long gain = Convert.ToInt64(arr[2]);
            Vector2 pos = bomb != null ? (Vector2)bomb.transform.localPosition : Vector2.zero;
            GameObject boom = Asset.LoadPrefab(transform, "effect", "explode_ztp_jinbi", true);
            if (boom != null)
            {
                boom.transform.localPosition = pos;
                Destroy(boom, 3f);
            }
            GameEffect.inst.ScreenShake_1();
            if (gain > 0)
                GameEffect.inst.GoldNum(seatId, pos, gain);
            if (--burstsLeft <= 0)
                Destroy(gameObject, 3f);
        }
    }
}
