// Stand-in for UnityEngine.Sprite (Unity engine): no image; rect, pivot, pixelsPerUnit and the
// texture are kept and bounds is computed from them. A blank sprite (public parameterless
// constructor, for the asset loader) is 100x100 pixels at 100 pixels per unit.
namespace UnityEngine
{
    public enum SpriteMeshType { FullRect = 0, Tight = 1 }
    public enum SpritePackingMode { Tight = 0, Rectangle = 1 }

    public sealed class Sprite : Object
    {
        /// <summary>Stand-in only: a blank sprite, for the asset loader.</summary>
        public Sprite()
        {
            rect = new Rect(0, 0, 100, 100);
            pivot = new Vector2(50, 50);
            pixelsPerUnit = 100f;
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            // pivot is given normalized and kept in pixels, as Sprite.pivot reports it.
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                border = border,
                name = texture != null ? texture.name : "",
            };
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Vector4 border { get; private set; }
        public bool packed { get { return false; } }
        public Bounds bounds
        {
            get
            {
                float ppu = pixelsPerUnit == 0 ? 1f : pixelsPerUnit;
                var size = new Vector3(rect.width / ppu, rect.height / ppu, 0.2f);
                var center = new Vector3((rect.width * 0.5f - pivot.x) / ppu, (rect.height * 0.5f - pivot.y) / ppu, 0f);
                return new Bounds(center, size);
            }
        }
    }
}
