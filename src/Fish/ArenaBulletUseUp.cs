/*
 * Destroys its own GameObject three seconds after it starts.
 */
using UnityEngine;

namespace Fish
{
    public class ArenaBulletUseUp : MonoBehaviour {

        void Start () {
            GameObject.Destroy(gameObject, 3);
        }
    }
}
