using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A tab bar: every child toggle joins the ToggleGroup on this node, and each tab's label
    /// shows fontOn while the tab is on and fontOff while it is off.
    /// </summary>
    public class UIToggleGroupFnt : MonoBehaviour
    {
        public Font fontOn;
        public Font fontOff;

        /// <summary>Takes in the current child toggles and updates their labels.</summary>
        public void Refresh()
        {
            var group = GetComponent<ToggleGroup>();
            if (group == null) group = gameObject.AddComponent<ToggleGroup>();
            for (int i = 0; i < transform.childCount; i++)
            {
                var toggle = transform.GetChild(i).GetComponent<Toggle>();
                if (toggle == null) continue;
                toggle.group = group;
                toggle.onValueChanged.RemoveListener(OnToggle);
                toggle.onValueChanged.AddListener(OnToggle);
            }
            OnToggle(true);
        }

        void OnToggle(bool on)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                var toggle = transform.GetChild(i).GetComponent<Toggle>();
                if (toggle == null) continue;
                foreach (var label in toggle.GetComponentsInChildren<Text>(true))
                    label.font = toggle.isOn ? fontOn : fontOff;
            }
        }
    }
}
