using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A dock (a room dock of the "ui_dock" bundle unless named) whose button press calls OnClick;
    /// the press is wired when the dock shows. A skill dock names the event that turns its skill
    /// on and off for a seat (seatId, on, ...); its "on" mark shows that for the local seat.
    /// </summary>
    public abstract class DockGameUIButton : Dock
    {
        protected string statEvent;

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

        void OnEnable()
        {
            if (statEvent != null)
                EventCenter.Listen(statEvent, OnEvtStat);
        }

        void OnDisable()
        {
            if (statEvent != null)
                EventCenter.Ignore(statEvent, OnEvtStat);
        }

        void OnEvtStat(object[] arr)
        {
            if ((int)arr[0] == Game.seatId && go != null)
                go.transform.Find("on").gameObject.SetActive((bool)arr[1]);
        }
    }
}
