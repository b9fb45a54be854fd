// Stand-in for UnityEngine.UI.Image (Unity UI package): nothing is drawn; sprite, fill and the
// other settings are kept and can be read back. SetNativeSize sizes the RectTransform to the
// sprite's pixel size, as Unity does.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
        public enum OriginHorizontal { Left = 0, Right = 1 }
        public enum OriginVertical { Bottom = 0, Top = 1 }
        public enum Origin90 { BottomLeft = 0, TopLeft = 1, TopRight = 2, BottomRight = 3 }
        public enum Origin180 { Bottom = 0, Left = 1, Top = 2, Right = 3 }
        public enum Origin360 { Bottom = 0, Right = 1, Top = 2, Left = 3 }

        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; } set { m_OverrideSprite = value; } }
        Sprite m_OverrideSprite;
        public Type type { get; set; } = Type.Simple;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public float alphaHitTestMinimumThreshold { get; set; }
        public float pixelsPerUnit
        {
            get
            {
                float spritePpu = overrideSprite != null ? overrideSprite.pixelsPerUnit : 100f;
                float refPpu = canvas != null ? canvas.referencePixelsPerUnit : 100f;
                return spritePpu / refPpu;
            }
        }
        public override Texture mainTexture
        {
            get
            {
                if (overrideSprite != null && overrideSprite.texture != null) return overrideSprite.texture;
                return material != null && material.mainTexture != null ? material.mainTexture : s_WhiteTexture2D;
            }
        }
        public float preferredWidth { get { return overrideSprite != null ? overrideSprite.rect.width / pixelsPerUnit : 0f; } }
        public float preferredHeight { get { return overrideSprite != null ? overrideSprite.rect.height / pixelsPerUnit : 0f; } }
        public float minWidth { get { return 0f; } }
        public float minHeight { get { return 0f; } }
        public float flexibleWidth { get { return -1f; } }
        public float flexibleHeight { get { return -1f; } }

        public override void SetNativeSize()
        {
            var s = overrideSprite;
            if (s == null) return;
            float ppu = pixelsPerUnit;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / ppu, s.rect.height / ppu);
        }

        /// <summary>
        /// The sprite's pixels are never read: with a threshold above zero, any point passes once a
        /// sprite is set. Unity instead tests the alpha of the sprite texel under the point against
        /// the threshold.
        /// </summary>
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return alphaHitTestMinimumThreshold <= 0f || sprite != null; }
    }
}
