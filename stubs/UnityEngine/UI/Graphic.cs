// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic (Unity UI package): nothing is drawn;
// colour, material, raycastTarget and the rest are kept. A UI object always has a RectTransform:
// rectTransform gives the object one if it has a plain Transform.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        static Texture2D s_WhiteTexture;

        public static Material defaultGraphicMaterial { get { return s_DefaultUI ?? (s_DefaultUI = Canvas.GetDefaultCanvasMaterial()); } }
        protected static Texture2D s_WhiteTexture2D { get { return s_WhiteTexture ?? (s_WhiteTexture = Texture2D.whiteTexture); } }

        protected Material m_Material;
        Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get; set; } = true;
        public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }
        public virtual Texture mainTexture { get { return s_WhiteTexture2D; } }
        public int depth { get { return -1; } }

        public RectTransform rectTransform
        {
            get
            {
                var t = transform;
                if (t == null) return null;
                return t as RectTransform ?? gameObject.AddComponent<RectTransform>();
            }
        }
        public Canvas canvas
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        public virtual void SetNativeSize() { }
        public virtual void Rebuild(CanvasUpdate update) { }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }
        /// <summary>
        /// The answer comes only from the enabled state and raycastTarget, and sp and eventCamera
        /// are ignored. Unity's Graphic also asks each ICanvasRaycastFilter on it and its parents,
        /// such as a mask or an image, whether the point is valid.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return isActiveAndEnabled && raycastTarget; }

        // The cross fades act at once: no time passes for a fade that nothing draws.
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true); }
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            var c = canvasRenderer.GetColor();
            canvasRenderer.SetColor(new Color(useRGB ? targetColor.r : c.r, useRGB ? targetColor.g : c.g, useRGB ? targetColor.b : c.b, useAlpha ? targetColor.a : c.a));
        }
    }

    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
