using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Summon skill button: asks for a summoned fish group (magicLamp).
    /// </summary>
    public class DockGameUISummon : Dock
    {
        public DockGameUISummon() : base("ui_dock", "btnSummon", Position.Right, 3, true) { }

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
            if (Game.playing)
                NetSender.SkillSummon();
        }
    }
}
