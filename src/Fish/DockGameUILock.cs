using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Lock skill button: asks for the lock (focus_use) unless it is on; while it is on a
    /// touch on a fish picks the target (GameView).
    /// </summary>
    public class DockGameUILock : Dock
    {
        public DockGameUILock() : base("ui_dock", "btnLock", Position.Right, 0, true) { }

        /// <summary>The button's press is wired when the dock shows.</summary>
        public override void Show(Transform parent)
        {
            base.Show(parent);
            Button button = go != null ? go.GetComponent<Button>() : null;
            if (button != null)
            {
                button.onClick.RemoveListener(OnClick);
                button.onClick.AddListener(OnClick);
            }
        }

        void OnClick()
        {
            if (Game.play != null && !Game.play.isSkillLock)
                NetSender.SkillLock();
        }
    }
}
