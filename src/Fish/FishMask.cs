using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Dark mask of the 1505 boss with two lit spots: each frame the world positions of the two
    /// targets (the fish root and its light) are passed to the mask's material.
    /// </summary>
    public class FishMask : MonoBehaviour
    {
        public Transform target1;
        public Transform target2;

        private Material material;

        void LateUpdate()
        {
            if (target1 == null || target2 == null)
                return;
            if (material == null)
            {
                var meshRenderer = GetComponent<MeshRenderer>();
                if (meshRenderer == null)
                    return;
                material = meshRenderer.material;
            }
            material.SetVector("_Target1", target1.position);
            material.SetVector("_Target2", target2.position);
        }
    }
}
