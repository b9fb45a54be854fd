using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A hit circle on a fish body: centre offset from the node and radius, in view units.
    /// </summary>
    public class FishNode : MonoBehaviour
    {
        public Vector3 center;
        public float size = 1f;

        /// <summary>
        /// Whether a view-space point lies inside this circle (depth is ignored).
        /// </summary>
        public bool Contains(Vector2 posView)
        {
            Vector2 c = (Vector2)(transform.position + center);
            return (posView - c).sqrMagnitude <= size * size;
        }
    }
}
