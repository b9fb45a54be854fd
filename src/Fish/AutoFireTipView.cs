using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay that tells the player auto fire has ended (AutoFire.StopAutoFire).
    /// </summary>
    public class AutoFireTipView : MonoBehaviour
    {
        public static AutoFireTipView inst;

        void Awake()
        {
            inst = this;
        }

        void OnDestroy()
        {
            if (inst == this)
                inst = null;
        }

        public void Show()
        {
            UIPopup.Load("ui_game", "auto_fire_tip", true);
        }
    }
}
