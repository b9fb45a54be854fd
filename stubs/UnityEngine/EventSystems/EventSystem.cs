// Stand-in for UnityEngine.EventSystems.UIBehaviour, EventSystem, BaseRaycaster and BaseInputModule
// (Unity UI package). Nothing raycasts here: the host or a test says what the pointer is over and
// sends events through ExecuteEvents; EventSystem keeps the selection.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        public static EventSystem current
        {
            get { return systems.Count > 0 ? systems[0] : null; }
            set
            {
                int i = systems.IndexOf(value);
                if (i > 0) { systems.RemoveAt(i); systems.Insert(0, value); }
            }
        }

        GameObject m_CurrentSelected;
        bool m_SelectionGuard;

        public GameObject firstSelectedGameObject { get; set; }
        public BaseInputModule currentInputModule { get; internal set; }
        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
        public bool alreadySelecting { get { return m_SelectionGuard; } }
        /// <summary>
        /// This is always true here, whereas Unity reports whether the application currently has
        /// focus.
        /// </summary>
        public bool isFocused { get { return true; } }

        /// <summary>Stand-in only: what IsPointerOverGameObject answers (there is no raycasting).
        /// The host or a test sets it.</summary>
        public static bool pointerOverGameObject { get; set; }

        public bool IsPointerOverGameObject() { return pointerOverGameObject; }
        public bool IsPointerOverGameObject(int pointerId) { return pointerOverGameObject; }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            try
            {
                if (selected == m_CurrentSelected) return;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
                m_CurrentSelected = selected;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            }
            finally { m_SelectionGuard = false; }
        }

        /// <summary>
        /// Here the first input module on the object becomes current at once, whereas Unity's
        /// UpdateModules only gathers the modules and picks the active one later, during its
        /// Update.
        /// </summary>
        public void UpdateModules() { currentInputModule = GetComponent<BaseInputModule>(); }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!systems.Contains(this)) systems.Add(this);
            UpdateModules();
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
            base.OnDisable();
        }

        protected override void Start()
        {
            base.Start();
            if (firstSelectedGameObject != null && m_CurrentSelected == null) SetSelectedGameObject(firstSelectedGameObject);
        }

        public override string ToString() { return "<b>Selected:</b>" + currentSelectedGameObject; }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }
        public virtual bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
