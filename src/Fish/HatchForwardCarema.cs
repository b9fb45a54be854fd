/*
 * Turns this object every frame to face the same way as the main camera, keeping only yaw by
 * zeroing the x and z parts of the rotation so it stays upright.
 */
using UnityEngine;

namespace Fish {
    public class HatchForwardCarema : MonoBehaviour
    {
        GameObject _mainCamera;
        void Start()
        {
            _mainCamera = GameObject.FindWithTag("MainCamera");
        }

        void Update()
        {
            Quaternion quaternion = Quaternion.LookRotation(_mainCamera.transform.TransformVector(Vector3.forward),
                _mainCamera.transform.TransformVector(Vector3.up));
            quaternion = new Quaternion(0f, quaternion.y, 0f, quaternion.w);
            gameObject.transform.rotation = quaternion;
        }
    }
}
