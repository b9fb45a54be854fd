using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Game overlay for a short tip above the local player's seat (a Config.Str key), shown for
    /// two seconds; a new tip replaces the old one.
    /// </summary>
    public class WingTip : MonoBehaviour
    {
        public static WingTip Inst;

        private GameObject tip;

        void Awake()
        {
            Inst = this;
        }

        void OnDestroy()
        {
            if (Inst == this)
                Inst = null;
        }

        public void Show(string key)
        {
            if (tip != null)
                Destroy(tip);
            tip = Asset.LoadPrefab(transform, "ui_game", "wing_tip", true);
            if (tip == null)
                return;
            Vector2 pos = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            pos.y += 200;
            tip.transform.localPosition = pos;
            tip.transform.Find("text").GetComponent<Text>().text = Config.Str(key);
            Destroy(tip, 2f);
        }
    }
}
