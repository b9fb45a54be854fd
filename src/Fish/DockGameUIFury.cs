using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Fury (storm) skill button: asks for fury (storm_use) unless it is on.
    /// </summary>
    public class DockGameUIFury : Dock
    {
        public DockGameUIFury() : base("ui_dock", "btnFury", Position.Right, 1, true) { }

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
            if (Game.play != null && !Game.play.isSkillFury)
                NetSender.SkillFury();
        }
    }
}
