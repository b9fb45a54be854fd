using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Draws its object above the rest of its canvas: a Canvas with its own sorting order (the
    /// parent canvas's order plus order), and the same order on the renderers under it.
    /// </summary>
    public class SortingNode : MonoBehaviour
    {
        public int order = 1;

        void Start()
        {
            var parent = transform.parent != null ? transform.parent.GetComponentInParent<Canvas>() : null;
            int sorting = (parent != null ? parent.sortingOrder : 0) + order;
            var canvas = GetComponent<Canvas>();
            if (canvas == null) canvas = gameObject.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = sorting;
            foreach (var r in GetComponentsInChildren<Renderer>(true)) r.sortingOrder = sorting;
        }
    }
}
