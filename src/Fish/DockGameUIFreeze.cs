using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Freeze skill button: asks to freeze the fish (skill_freeze) unless they are frozen.
    /// </summary>
    public class DockGameUIFreeze : Dock
    {
        public DockGameUIFreeze() : base("ui_dock", "btnFreeze", Position.Right, 2, true) { }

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
            if (Game.play != null && !Game.play.isSkillFrozen)
                NetSender.SkillFreeze();
        }
    }
}
