/*
 * Stacks popup prefabs under one static container, ordered by each prefab's UIPopupProperty.order,
 * and separates them in depth by giving each one a decreasing local z. Load builds a bundle_prefab
 * name, can refuse duplicates, instantiates the prefab under the container and calls Add. Add
 * inserts a NodeInfo into the sorted nodes list, moves the child to the matching sibling index and
 * re-stacks z for all children. Child 0 is kept by Clear and skipped by the sibling offset, so
 * list position i maps to sibling i + 1. UIPopupProperty.OnDestroy keeps nodes in step by removing
 * its entry when a popup goes away.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    /// <summary>
    /// UI弹出层结构
    /// 采用层的形式，超出部分用遮罩将超出部分滤除
    /// </summary>
    public class UIPopup : MonoBehaviour
    {
        private struct NodeInfo
        {
            public string nodeName;
            public float order;
            public float depth;
        }

        /// <summary>
        /// Set in Awake. The static members read it directly, so they need this component to be
        /// awake first.
        /// </summary>
        private static UIPopup inst;

        /// <summary>
        /// Sorted by ascending order. Being static, it outlives the component, which is why
        /// OnDestroy empties it.
        /// </summary>
        private static List<NodeInfo> nodes = new List<NodeInfo>();

        /// <summary>
        /// Counts every child, child 0 included.
        /// </summary>
        public static int Count { get { return inst.transform.childCount; } }

        // 加载预制体为子节点(bundleName为ab包小写，bundleName_prefabName共同充当唯一性检查)
        public static GameObject Load(string bundleName, string prefabName, bool checkReduplicate = false)
        {
            string nodeName = string.Format("{0}_{1}", bundleName, prefabName);
            // Returns null without loading when duplicate checking is on and the name is already
            // in nodes.
            if (CheckReduplicate(nodeName, checkReduplicate)) return null;

            UIPopupProperty property = Asset.LoadPrefab<UIPopupProperty>(inst.transform, bundleName, prefabName, true);
            // When no UIPopupProperty comes back, nothing is added to nodes.
            if (property == null) return null;

            Add(nodeName, property);
            return property.gameObject;
        }

        // 加载预制体为子节点，获取节点脚本组件(bundleName为ab包小写)
        public static T Load<T>(string bundleName, string prefabName, bool checkReduplicate = false) where T : Component
        {
            GameObject go = Load(bundleName, prefabName, checkReduplicate);
            if (go == null) return default(T);

            return go.GetComponent<T>();
        }

        public static void OnNodeDestroy(string nodeName)
        {
            // Removes only the first entry with this name. When duplicates were allowed, other
            // entries with the same name stay.
            for (int i = 0, max = nodes.Count; i < max; ++i)
            {
                if (nodes[i].nodeName == nodeName)
                {
                    nodes.RemoveAt(i);
                    return;
                }
            }
        }

        // 清空层级（保留遮罩层）
        public static void Clear()
        {
            // Walks down only to index 1, so child 0 is kept.
            for (int i = inst.transform.childCount - 1; i > 0; --i)
            {
                var child = inst.transform.GetChild(i);
                var prop = child.GetComponent<UIPopupProperty>();
                // Destroy is deferred, so the popup's OnDestroy runs later. Clearing nodeName
                // first stops it from removing the entry of a same-named popup loaded in the
                // meantime.
                if (prop != null) prop.nodeName = null;
                Destroy(child.gameObject);
            }
            
            nodes.Clear();
        }

        private static bool CheckReduplicate(string nodeName, bool checkReduplicate)
        {
            if (!checkReduplicate) return false;

            for (int i = 0, max = nodes.Count; i < max; ++i)
            {
                if (nodes[i].nodeName == nodeName) return true;
            }
            return false;
        }

        private static void Add(string nodeName, UIPopupProperty pop)
        {
            // 重新计算位置
            pop.nodeName = nodeName;
            int i;
            for (i = 0; i < nodes.Count; ++i)
            {
                // Strict greater-than puts a new popup after existing ones of equal order. For
                // example, with orders 1, 2, 2 a new 2 is inserted at index 3.
                if (nodes[i].order > pop.order) break;
            }
            nodes.Insert(i, new NodeInfo(){ nodeName = nodeName, order = pop.order, depth = pop.depth});
            // The extra one skips child 0.
            pop.transform.SetSiblingIndex(i + 1);

            float posz = 0f;
            // Each child gets a z equal to minus the sum of the depths of the children before it;
            // depths 1, 0.5 and 1 give z values 0, -1 and -1.5. A child without UIPopupProperty
            // takes the running value, adds no depth and only logs a warning.
            for (int x = 0, xMax = inst.transform.childCount; x < xMax; ++x)
            {
                var trans = inst.transform.GetChild(x);
                var position = trans.localPosition;
                position.z = posz;
                trans.localPosition = position;
                var prop = trans.GetComponent<UIPopupProperty>();
                if (prop != null)
                {
                    posz -= prop.depth;
                }
                else
                {
                    Debug.LogWarningFormat("Popup child error {0}", trans.gameObject.name);
                }
            }
        }

        /// <summary>
        /// nodeName must be in the bundleName_prefabName form that Load builds.
        /// </summary>
        public static bool CheckViewExist(string nodeName)
        {
            return CheckReduplicate(nodeName, true);
        }

        private void Awake()
        {
            inst = this;
        }

        private void OnDestroy()
        {
            inst = null;
            nodes.Clear();
        }
    }

    /// <summary>
    /// Per-prefab settings read by UIPopup.Add, plus the node name that Add assigns.
    /// </summary>
    public class UIPopupProperty : MonoBehaviour
    {
        /// <summary>
        /// Sort key: among popups, higher values are placed later among the children and deeper in
        /// z.
        /// </summary>
        public float order = 0;
        // 该比例总和应不大于1，否则cover会不断缩小直到-1（尽量使用小于0.05）
        public float depth = 1f;
        /// <summary>
        /// Runtime state written by UIPopup.Add and set to null by UIPopup.Clear.
        /// </summary>
        [HideInInspector]
        public string nodeName;

        private void OnDestroy()
        {
            // Runs for every destroyed popup, including ones removed outside Clear, so nodes
            // matches the remaining children.
            UIPopup.OnNodeDestroy(nodeName);
        }
    }
}
