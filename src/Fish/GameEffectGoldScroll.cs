using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The gain of a catch rolling up beside the seat, with the fish's name; it stays a moment
    /// at the final value and removes itself. Leaving players take theirs with them.
    /// </summary>
    public class GameEffectGoldScroll : MonoBehaviour
    {
        [HideInInspector] public Vector2 pt;
        [HideInInspector] public int seatId;
        [HideInInspector] public long gold;
        [HideInInspector] public int fishResId;

        public Text numberText;
        public Text nameText;

        private const float rollTime = 1.5f;
        private float timer;

        void OnEnable()
        {
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        void OnDisable()
        {
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }

        void OnEventPlayerLeave(object[] arr)
        {
            if ((int)arr[1] == seatId)
                Destroy(gameObject);
        }

        void Start()
        {
            // Seats at the top show it below the point, the others above.
            pt.y += Position.GetRelativeSeat(seatId) > 2 ? -150 : 150;
            transform.localPosition = pt;
            if (nameText != null)
                nameText.text = Config.Str(Config.GetFish(fishResId).fishName);
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(rollTime + 1.5f), GAction.RemoveSelf()));
        }

        void Update()
        {
            if (timer > rollTime)
                return;
            timer += Time.deltaTime;
            long shown = timer >= rollTime ? gold : (long)(gold * (timer / rollTime));
            numberText.text = Utils.GetGainNumberString(shown);
        }
    }
}
