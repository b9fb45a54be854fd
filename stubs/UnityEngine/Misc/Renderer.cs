// Stand-in for UnityEngine.Renderer, SpriteRenderer, MeshRenderer and SkinnedMeshRenderer (Unity
// engine): nothing is drawn; materials, sprite, colour and sorting are kept. As in Unity,
// reading `material` makes the renderer's own copy of its shared material.
namespace UnityEngine
{
    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }
    public enum SpriteMaskInteraction { None = 0, VisibleInsideMask = 1, VisibleOutsideMask = 2 }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        // The materials are this renderer's own copies (a copy made by Instantiate must make its own).
        int instancedFor;
        bool instanced { get { return instancedFor == GetInstanceID(); } set { instancedFor = value ? GetInstanceID() : 0; } }

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        /// <summary>
        /// The name and the ID are kept apart here; in Unity they name the same sorting layer, so
        /// setting one changes the other.
        /// </summary>
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        /// <summary>
        /// A zero-size box at the transform's position; Unity's bounds enclose the drawn geometry
        /// in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set
            {
                if (shared.Length == 0) shared = new Material[1];
                else shared = (Material[])shared.Clone();
                shared[0] = value;
                instanced = false;
            }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
        }
        public Material material
        {
            get
            {
                MakeInstances();
                if (shared.Length == 0) { shared = new[] { new Material { name = "Default-Material (Instance)" } }; instanced = true; }
                return shared[0];
            }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            get { MakeInstances(); return (Material[])shared.Clone(); }
            set { sharedMaterials = value; instanced = true; }
        }
        void MakeInstances()
        {
            if (instanced) return;
            var copy = new Material[shared.Length];
            for (int i = 0; i < shared.Length; i++)
                copy[i] = shared[i] == null ? null : new Material(shared[i]) { name = shared[i].name + " (Instance)" };
            shared = copy;
            instanced = true;
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }

    public sealed class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }
}
