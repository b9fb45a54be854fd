using System.Collections;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A collect effect: the source prefab shows at SrcPoint, flies to DstPoint (world
    /// positions) and is replaced there by the destination prefab, e.g. a module unlocked by the
    /// free guide flying into its new button.
    /// </summary>
    public class GameEffectItemCollect : MonoBehaviour
    {
        public string SrcBundle;
        public string SrcPrefab;
        public string DstBundle;
        public string DstPrefab;
        [HideInInspector] public Vector3 SrcPoint;
        [HideInInspector] public Vector3 DstPoint;

        public float flyTime = 1f;
        public float dstTime = 2f;

        /// <summary>
        /// The effects start at the centre of the view.
        /// </summary>
        public Vector3 GetBeginPosition()
        {
            return UI.view != null ? UI.view.position : Vector3.zero;
        }

        public void Play()
        {
            GameObject src = Asset.LoadPrefab(transform, SrcBundle, SrcPrefab, true);
            if (src == null)
            {
                Arrive();
                return;
            }
            StartCoroutine(Fly(src));
        }

        IEnumerator Fly(GameObject src)
        {
            for (float t = 0; t < flyTime; t += Time.deltaTime)
            {
                src.transform.position = Vector3.Lerp(SrcPoint, DstPoint, t / flyTime);
                yield return null;
            }
            Destroy(src);
            Arrive();
        }

        void Arrive()
        {
            GameObject dst = Asset.LoadPrefab(transform, DstBundle, DstPrefab, true);
            if (dst != null)
                dst.transform.position = DstPoint;
            Destroy(gameObject, dstTime);
        }
    }
}
