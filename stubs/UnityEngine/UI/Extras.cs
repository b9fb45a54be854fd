// Stand-in for a few more components of UnityEngine.UI (Unity UI package) that views put on
// canvases: RawImage, Mask, RectMask2D, GraphicRaycaster and CanvasScaler. Nothing is drawn,
// masked or raycast; settings are kept.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public override Texture mainTexture { get { return texture != null ? texture : s_WhiteTexture2D; } }
        public override void SetNativeSize()
        {
            if (texture == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(texture.width * uvRect.width, texture.height * uvRect.height);
        }
    }

    public class Mask : UIBehaviour
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class RectMask2D : UIBehaviour
    {
        public Vector4 padding { get; set; }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }
        public override Camera eventCamera
        {
            get
            {
                var c = GetComponent<Canvas>();
                return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera;
            }
        }
        /// <summary>
        /// resultAppendList is left as passed, unlike Unity, whose GraphicRaycaster appends a
        /// result for each raycast-target graphic under the pointer.
        /// </summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        public enum Unit { Centimeters = 0, Millimeters = 1, Inches = 2, Points = 3, Picas = 4 }
        public float referencePixelsPerUnit { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
    }
}
