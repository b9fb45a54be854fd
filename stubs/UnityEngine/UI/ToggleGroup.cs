// Stand-in for UnityEngine.UI.ToggleGroup (Unity UI package): the active toggles that name it as
// their group; one on turns the others off. Unless allowSwitchOff, it keeps one toggle on (the
// first one is turned on at Start if none is).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        protected List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        protected override void Start()
        {
            EnsureValidState();
            base.Start();
        }

        protected override void OnEnable()
        {
            EnsureValidState();
            base.OnEnable();
        }

        void ValidateToggleIsInGroup(Toggle toggle)
        {
            // A toggle naming this group that is not registered yet (its OnEnable is still to come
            // while its object is being activated) is taken in.
            if (toggle != null && !m_Toggles.Contains(toggle) && toggle.group == this) RegisterToggle(toggle);
            if (toggle == null || !m_Toggles.Contains(toggle))
                throw new System.ArgumentException("Toggle " + toggle + " is not part of ToggleGroup " + this);
        }

        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            ValidateToggleIsInGroup(toggle);
            foreach (var t in m_Toggles.ToArray())
            {
                if (t == toggle) continue;
                if (sendCallback) t.isOn = false;
                else t.SetIsOnWithoutNotify(false);
            }
        }

        public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }

        public void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle);
        }

        public void EnsureValidState()
        {
            if (!allowSwitchOff && !AnyTogglesOn() && m_Toggles.Count != 0)
                m_Toggles[0].isOn = true;
            var on = ActiveToggles().ToList();
            if (on.Count > 1)
            {
                var first = GetFirstActiveToggle();
                foreach (var t in on)
                    if (t != first) t.isOn = false;
            }
        }

        public bool AnyTogglesOn() { return m_Toggles.Any(t => t != null && t.isOn); }
        internal bool AnyOtherToggleOn(Toggle toggle) { return m_Toggles.Any(t => t != null && t != toggle && t.isOn); }
        public IEnumerable<Toggle> ActiveToggles() { return m_Toggles.Where(t => t != null && t.isOn).ToArray(); }
        public Toggle GetFirstActiveToggle() { return ActiveToggles().FirstOrDefault(); }
    }
}
