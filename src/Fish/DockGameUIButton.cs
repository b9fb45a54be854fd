using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A dock (a room dock of the "ui_dock" bundle unless named) whose button press calls OnClick;
    /// the press is wired when the dock shows.
    /// </summary>
    public abstract class DockGameUIButton : Dock
    {
        protected DockGameUIButton(string prefabName, Position pos, int order, bool visible) : this("ui_dock", prefabName, pos, order, visible) { }

        protected DockGameUIButton(string bundleName, string prefabName, Position pos, int order, bool visible) : base(bundleName, prefabName, pos, order, visible) { }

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
