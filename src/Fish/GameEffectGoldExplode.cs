using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A burst of gold at a point, removed once it has played.
    /// </summary>
    public class GameEffectGoldExplode : MonoBehaviour
    {
        [HideInInspector] public Vector2 pt;

        void Start()
        {
            transform.localPosition = pt;
            Audio.PlayEffect("explode");
            Destroy(gameObject, 2f);
        }
    }
}
