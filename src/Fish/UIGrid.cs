/*
 * Manages a GridLayoutGroup's children as numbered cells and resizes the container's RectTransform
 * so the grid fits. Awake captures the grid and the first child as a template. Copy clones that
 * template for indexes above 0 and Load instantiates a prefab; both pass the new cell to SetItem,
 * which records it in items and recomputes the container's extent along the axis that is not
 * fixed. Clear destroys cells from the end, either keeping the template hidden or removing it as
 * well.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// UI固定结构组，以Gird为核心，子节点为单元形成一个view
    /// 子原件可自定义或复制生成，大小由Grid统一调整
    /// </summary>
    public class UIGrid : MonoBehaviour
    {
        // 单元map
        private Dictionary<int, GameObject> items = new Dictionary<int, GameObject>();
        private GridLayoutGroup grid;
        /// <summary>
        /// Template for Copy: the first child present at Awake, or null when there was none.
        /// </summary>
        private GameObject original;
        
        // 获取总数
        public int itemCount { get { return items.Count; } }
        
        // 获取子单元
        public GameObject GetItem(int index)
        {
            if (items.ContainsKey(index))
            {
                return items[index];
            }
            return null;
        }

        // 清空视图
        public void Clear(bool clearAll = false)
        {
            // Destroys children from the last one downwards. Normally i is 0, so child 0, the
            // template, survives; with clearAll, i is -1 and the template goes too. With 4
            // children, max runs 3, 2, 1, or 3 down to 0. Keys are removed by child index, so item
            // keys beyond the child count stay.
            for (int i = (clearAll ? -1 : 0), max = transform.childCount - 1; i < max; --max)
            {
                // Immediate destruction makes childCount drop at once, so a Load in the same frame
                // gets its default index and the grid size from the remaining children.
                DestroyImmediate(transform.GetChild(max).gameObject);
                items.Remove(max);
            }

            // The kept template is hidden rather than destroyed, and Copy(0) shows it again. After
            // Clear(true), Unity's overloaded null check makes Copy return null.
            if (!clearAll && original != null) original.SetActive(false);
        }
        
        // 复制首节点
        public GameObject Copy(int index)
        {
            if (original == null) return null;
            // Index 0 reuses the template without going through SetItem, so neither items nor the
            // container size change on this path.
            if (index == 0)
            {
                original.SetActive(true);
                return original;
            }

            GameObject go = Instantiate(original, transform);
            SetItem(index, go);

            return go;
        }
        
        // 加载并新建
        public GameObject Load(string bundleName, string prefabName, int index = -1)
        {
            GameObject go = Asset.LoadPrefab(transform, bundleName, prefabName, true);
            // An index of -1 uses transform.childCount - 1 as the key.
            SetItem(index == -1 ? transform.childCount - 1 : index, go);
            return go;
        }
        
        // 新建子节点后调整view尺寸
        private void SetItem(int index, GameObject go)
        {
            // Gaps are filled with null entries. With 2 items and index 5, keys 2, 3 and 4 get
            // null before key 5 gets the object.
            if (index > items.Count)
            {
                for (int i = items.Count; i < index; ++i) items[i] = null;
            }
            items[index] = go;

            var rect = transform.GetComponent<RectTransform>();
            // Vertical start axis: the fixed height sets the rows per column and the width grows.
            // Example: height 400, cell 100x120, 7 children (the template included) and
            // padding.left 10 give 3 rows, 3 columns and a right offset of 320.
            if (grid.startAxis == GridLayoutGroup.Axis.Vertical)
            {
                int row = (int)(rect.rect.height / grid.cellSize.y);
                int columns = Mathf.CeilToInt((float)rect.childCount / row); 
                
                var pos = rect.anchoredPosition;
                var offMax = rect.offsetMax;
                rect.offsetMax = new Vector2(grid.cellSize.x * columns + grid.padding.left * 2, offMax.y);
                // Setting offsets shifts anchoredPosition, so it is written back to keep the grid
                // where it was.
                rect.anchoredPosition = pos;
            }
            else
            {
                // Horizontal: the fixed width sets the columns. Example: width 500, cell 100x100,
                // 12 children and padding.top 5 give 5 columns, 3 rows and offsetMin.y of -310.
                int col = (int)(rect.rect.width / grid.cellSize.x);
                int rows = Mathf.CeilToInt((float)rect.childCount / col);

                var pos = rect.anchoredPosition;
                var offMin = rect.offsetMin;
                rect.offsetMin = new Vector2(offMin.x, -grid.cellSize.y * rows - grid.padding.top * 2);
                rect.anchoredPosition = pos;
            }
        }
        
        private void Awake()
        {
            // SetItem depends on this component, so every Copy and Load needs a GridLayoutGroup on
            // the same object.
            grid = transform.GetComponent<GridLayoutGroup>();
            if (transform.childCount > 0)
            {
                original = transform.GetChild(0).gameObject;
            }
        }
    }
}
