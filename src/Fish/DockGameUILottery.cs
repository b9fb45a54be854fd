using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Bonus-fish lottery button: opens the lottery window (LotteryWindow, ui_lottery/lottery).
    /// </summary>
    public class DockGameUILottery : Dock
    {
        public DockGameUILottery() : base("ui_dock", "btnLottery", Position.Left, 1, true) { }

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
            UIPopup.Load("ui_lottery", "lottery", true);
        }
    }
}
