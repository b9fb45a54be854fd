using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A room dock of the "ui_dock" bundle whose button press calls OnClick; the press is wired
    /// when the dock shows.
    /// </summary>
    public abstract class DockGameUIButton : Dock
    {
        protected DockGameUIButton(string prefabName, Position pos, int order, bool visible) : base("ui_dock", prefabName, pos, order, visible) { }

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

        protected abstract void OnClick();
    }
}
