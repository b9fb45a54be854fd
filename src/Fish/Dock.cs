/*
 * Describes one lobby dock button: its asset bundle and prefab, the edge group it sits in and its
 * order within that group. Show() and Hide() only change visible and raise
 * DockManager.inst.refresh, leaving placement to whatever handles that flag. Show(parent) creates
 * or reattaches the instance held in go.
 */
using UnityEngine;
using System;



namespace Fish
{
    public class Dock : MonoBehaviour, IComparable
    {
        public enum Position
        {
            //位置从左往右排
            LeftEdge = 0,   // 最左边
            Left,           // 左边
            LeftNext,       // 左边靠中间
            RightEdge,      // 最右边
            Right,          // 右边
            RightNext,      // 右边靠中间
            Top,            // 顶部
            Bottom,         // 底部
            BottomBig,      // 大图标底部
        }

        public string bundleName;
        public string prefabName;
        public Position pos;
        public int order;
        public bool visible;

        protected GameObject go;

        public Dock(string bundleName, string prefabName, Position pos, int order, bool visible)
        {
            this.bundleName = bundleName;
            this.prefabName = prefabName;
            this.pos = pos;
            this.order = order;
            this.visible = visible;
        }

        // 越大越靠近中间
        public int CompareTo(object obj)
        {
            // Orders by ascending order value; for example, 9 against 8 returns 1, so the 9 sorts
            // after. obj must be a Dock, or the cast throws.
            Dock o = (Dock)obj;
            return (this.order - o.order);
        }

        /// <summary>
        /// The first call loads the prefab under parent; later calls reuse go, reactivating and
        /// reparenting it.
        /// </summary>
        public virtual void Show(Transform parent)
        {
            if (go == null)
            {
                go = Asset.LoadPrefab(parent, bundleName, prefabName, true);
            }
            else
            {
                go.SetActive(true);
                Utils.SetParent(go.transform, parent);
            }
        }

        public void Show()
        {
            visible = true;
            DockManager.inst.refresh = true;
        }

        /// <summary>
        /// Destroys the instance rather than deactivating it, so the next Show(parent) loads the
        /// prefab again.
        /// </summary>
        public void Hide()
        {
            visible = false;
            if (go)
            {
                GameObject.Destroy(go);
                go = null;
            }
            DockManager.inst.refresh = true;
        }
    }
}
