using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The content node of a scroll list. Its first child is the item template: Copy(0) shows the
    /// template itself, Copy(n) makes a copy of it (its toggles off); Clear removes the copies and
    /// hides the template.
    /// </summary>
    public class UIScrollView : MonoBehaviour
    {
        GameObject original;

        void Awake()
        {
            if (transform.childCount > 0) original = transform.GetChild(0).gameObject;
        }

        /// <summary>Destroys the copies and hides the template; clearAll destroys the template too.</summary>
        public void Clear(bool clearAll = false)
        {
            for (int i = transform.childCount - 1; i >= 0; --i)
            {
                var child = transform.GetChild(i).gameObject;
                if (child == original && !clearAll) continue;
                DestroyImmediate(child);
            }
            if (clearAll) original = null;
            else if (original != null) original.SetActive(false);
        }

        /// <summary>The item at index: the template for 0, else a new copy placed at that index.</summary>
        public GameObject Copy(int index)
        {
            if (original == null) return null;
            if (index == 0)
            {
                original.SetActive(true);
                return original;
            }
            // Copied while hidden and its toggles turned off before it shows: a copy of a toggle
            // left on would take the mark of its group from the template.
            bool shown = original.activeSelf;
            original.SetActive(false);
            var go = Instantiate(original, transform);
            original.SetActive(shown);
            foreach (var toggle in go.GetComponentsInChildren<Toggle>(true))
                toggle.SetIsOnWithoutNotify(false);
            go.SetActive(true);
            go.transform.SetSiblingIndex(Mathf.Min(index, transform.childCount - 1));
            return go;
        }
    }
}
