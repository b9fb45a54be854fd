// Stand-in for UnityEngine.Canvas, CanvasGroup and CanvasRenderer (Unity engine): nothing is drawn;
// the settings are kept. CanvasGroup.interactable is honoured by Selectable.IsInteractable.
namespace UnityEngine
{
    /// <summary>
    /// isRootCanvas and rootCanvas walk up the parents looking for Canvas components; rootCanvas
    /// gives the outermost one, or this canvas if there is none.
    /// </summary>
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public static Material GetDefaultCanvasMaterial() { return defaultMaterial ?? (defaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }); }
        static Material defaultMaterial;

        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public int targetDisplay { get; set; }
        public bool isRootCanvas
        {
            get
            {
                for (var t = transform.parent; t != null; t = t.parent)
                    if (t.GetComponent<Canvas>() != null) return false;
                return true;
            }
        }
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }

    public sealed class CanvasRenderer : Component
    {
        Color color = Color.white;
        public void SetColor(Color c) { color = c; }
        public Color GetColor() { return color; }
        /// <summary>
        /// Neither call changes anything, unlike Unity, where they set the texture and clear the
        /// drawn geometry.
        /// </summary>
        public void SetTexture(Texture texture) { }
        public void Clear() { }
    }
}
