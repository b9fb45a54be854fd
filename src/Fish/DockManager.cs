using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Root of a dock bar prefab (dock_lobby, dock_game). The subclass adds its Dock components in
    /// Init; whenever a dock shows or hides (refresh), the visible docks of each Dock.Position are
    /// sorted by order and put into that position's slots, edge first, so a higher order sits
    /// nearer the middle. Docks beyond the slots of their position get none.
    /// </summary>
    public class DockManager : MonoBehaviour
    {
        public static DockManager inst;

        // Slots per position, from the edge towards the middle.
        public Transform[] leftEdge;
        public Transform[] left;
        public Transform[] leftNext;
        public Transform[] rightEdge;
        public Transform[] right;
        public Transform[] rightNext;
        public Transform[] top;
        public Transform[] bottom;
        public Transform[] bottomBig;

        [HideInInspector] public bool refresh;

        void Awake()
        {
            inst = this;
        }

        void Start()
        {
            Init();
        }

        void OnDestroy()
        {
            Release();
        }

        protected virtual void Init()
        {
            inst = this;
            refresh = true;
        }

        protected virtual void Release()
        {
            if (inst == this)
                inst = null;
        }

        void LateUpdate()
        {
            if (!refresh)
                return;
            refresh = false;

            var groups = new Dictionary<Dock.Position, List<Dock>>();
            foreach (Dock dock in GetComponents<Dock>())
            {
                if (!dock.visible)
                    continue;
                List<Dock> list;
                if (!groups.TryGetValue(dock.pos, out list))
                    groups[dock.pos] = list = new List<Dock>();
                list.Add(dock);
            }

            foreach (var pair in groups)
            {
                List<Dock> docks = pair.Value;
                docks.Sort();
                Transform[] slots = Slots(pair.Key) ?? new Transform[0];
                for (int i = 0; i < docks.Count; i++)
                {
                    if (i < slots.Length && slots[i] != null)
                        docks[i].Show(slots[i]);
                }
            }
        }

        Transform[] Slots(Dock.Position pos)
        {
            switch (pos)
            {
                case Dock.Position.LeftEdge: return leftEdge;
                case Dock.Position.Left: return left;
                case Dock.Position.LeftNext: return leftNext;
                case Dock.Position.RightEdge: return rightEdge;
                case Dock.Position.Right: return right;
                case Dock.Position.RightNext: return rightNext;
                case Dock.Position.Top: return top;
                case Dock.Position.Bottom: return bottom;
                case Dock.Position.BottomBig: return bottomBig;
            }
            return null;
        }
    }
}
