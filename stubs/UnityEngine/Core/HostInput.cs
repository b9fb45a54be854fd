// Part of the Unity engine stand-in, not Unity API: the user's way in. The host's typed commands
// and the tests go through these: find an object by its path of names from a root, press the
// control on it, type into its input field, or describe what it shows. A press or a touch reaches
// its object only where no UI drawn over it catches the pointer, as Unity's raycasts (CaughtBy).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class HostInput
    {
        /// <summary>
        /// The object at a path of names from a root object ("Canvas/Popup/ui_login_login/..."), or
        /// null; "name[N]" picks the N-th (from 0) of the children with that name.
        /// </summary>
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            foreach (var root in Engine.Roots())
            {
                if (root.name != parts[0]) continue;
                Transform t = root.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = Child(t, parts[i]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        static Transform Child(Transform t, string part)
        {
            if (part.Length == 0) return t;
            if (part == "..") return t.parent;
            int n = 0;
            int open = part.LastIndexOf('[');
            if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n))
                part = part.Substring(0, open);
            foreach (var c in t.children)
                if (c.name == part && n-- == 0) return c;
            return null;
        }

        /// <summary>
        /// Presses the button, toggle or field at path; an active object without one is touched
        /// instead (TouchAt). False when there is nothing at path to press or touch, or when UI
        /// drawn over it catches the click (logged).
        /// </summary>
        public static bool Click(string path)
        {
            var go = Find(path);
            if (go == null || Caught(go, path)) return false;
            foreach (var c in go.GetComponents<Component>())
            {
                var press = c.GetType().GetMethod("Press", System.Type.EmptyTypes);
                if (press != null && press.DeclaringType.Name != "Selectable")
                {
                    press.Invoke(c, null);
                    return true;
                }
            }
            if (!go.activeInHierarchy) return false;
            TouchAt(go);
            return true;
        }

        static bool releasePending;

        /// <summary>
        /// The pointer goes to the object's screen point and the left button is down for the next
        /// frame, up in the one after. The screen point: through the main camera, else as the game
        /// maps its table (canvas units from the screen centre, 100 a world unit outside a canvas,
        /// on the 1136 x 640 design whose short side fills the screen).
        /// </summary>
        static void TouchAt(GameObject go)
        {
            Vector3 pos = go.transform.position;
            var cam = Camera.main;
            if (cam != null)
                Input.mousePosition = cam.WorldToScreenPoint(pos);
            else
            {
                float k = Mathf.Min(Screen.width / 1136f, Screen.height / 640f) * (go.GetComponentInParent<Canvas>() != null ? 1f : 100f);
                Input.mousePosition = new Vector3(Screen.width / 2f + pos.x * k, Screen.height / 2f + pos.y * k, 0);
            }
            Input.SetMouseButton(0, true);
            releasePending = true;
        }

        /// <summary>After each frame (Engine.Frame): a touch pressed for the frame just run is let go.</summary>
        internal static void EndFrame()
        {
            if (!releasePending) return;
            releasePending = false;
            Input.SetMouseButton(0, false);
        }

        /// <summary>Types text into the input field at path and ends the edit; false when there is none.</summary>
        public static bool Type(string path, string text)
        {
            var go = Find(path);
            if (go == null || Caught(go, path)) return false;
            foreach (var c in go.GetComponents<Component>())
            {
                var endEdit = c.GetType().GetMethod("EndEdit", new[] { typeof(bool) });
                var prop = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
                if (endEdit == null || prop == null) continue;
                c.GetType().GetMethod("Press", System.Type.EmptyTypes)?.Invoke(c, null);
                prop.SetValue(c, text);
                endEdit.Invoke(c, new object[] { true });
                return true;
            }
            return false;
        }

        static bool Caught(GameObject go, string path)
        {
            var by = CaughtBy(go);
            if (by == null) return false;
            Debug.Log("HostInput: " + path + " is covered by " + PathOf(by.transform) + ", which takes the click");
            return true;
        }

        /// <summary>
        /// The UI that catches a click on go before it does, or null: the topmost graphic drawn
        /// over go (roots by their canvas's sorting order, then the hierarchy, later children on
        /// top) that takes the pointer (active, enabled, raycastTarget, no CanvasGroup above it that
        /// lets raycasts through). Nothing is laid out here, so the only areas known are those that
        /// fill their parent (anchors from 0 to 1): such a graphic covers its parent's area, and so
        /// on up to an object that holds go, or to a root (the screen). A graphic within go hands
        /// the click on to go, as Unity's events go up to their handler.
        /// </summary>
        static GameObject CaughtBy(GameObject go)
        {
            if (!go.activeInHierarchy) return null;
            bool passed = false;
            GameObject top = null;
            foreach (var root in Engine.Roots().OrderBy(SortingOrder)) Walk(root.transform, go.transform, true, ref passed, ref top);
            return top;
        }

        static int SortingOrder(GameObject root)
        {
            var canvas = root.GetComponent<Canvas>();
            return canvas != null ? canvas.sortingOrder : 0;
        }

        static void Walk(Transform t, Transform target, bool blocks, ref bool passed, ref GameObject top)
        {
            if (!t.gameObject.activeSelf) return;
            if (t == target)
            {
                passed = true;
                return;
            }
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && group.enabled && !group.blocksRaycasts) blocks = false;
            var g = t.GetComponent<UI.Graphic>();
            if (passed && blocks && g != null && g.Raycast(Vector2.zero, null) && Covers(t, target)) top = t.gameObject;
            foreach (var c in t.children.ToArray()) Walk(c, target, blocks, ref passed, ref top);
        }

        static bool Covers(Transform t, Transform target)
        {
            for (; t is RectTransform r && r.anchorMin == Vector2.zero && r.anchorMax == Vector2.one; t = t.parent)
            {
                if (t.parent == null || t.parent.parent == null) return true;
                for (var a = target; a != null; a = a.parent)
                    if (a == t.parent) return true;
            }
            return false;
        }

        /// <summary>The path of names from its root that Find, Click and Type take.</summary>
        public static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        static readonly string[] Shown = { "text", "isOn", "value", "interactable", "sprite", "fillAmount" };

        /// <summary>The object at path and its children, with what their components hold.</summary>
        public static string Describe(string path)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(path))
            {
                foreach (var root in Engine.Roots()) sb.AppendLine(root.name + (root.activeSelf ? "" : " (inactive)"));
                return sb.ToString();
            }
            var go = Find(path);
            if (go != null) Describe(go.transform, "", sb);
            return sb.ToString();
        }

        static void Describe(Transform t, string indent, StringBuilder sb)
        {
            sb.AppendLine(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
            foreach (var c in t.GetComponents<Component>())
            {
                if (c is Transform) continue;
                var parts = new List<string>();
                foreach (var name in Shown)
                {
                    var p = c.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                    if (p == null || p.GetIndexParameters().Length > 0) continue;
                    object v = p.GetValue(c);
                    if (v is Object o) v = o == null ? "null" : o.name;
                    parts.Add(name + "=" + v);
                }
                sb.AppendLine(indent + "  [" + c.GetType().Name + "] " + string.Join(" ", parts));
            }
            foreach (var child in t.children) Describe(child, indent + "  ", sb);
        }
    }
}
