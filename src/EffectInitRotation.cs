/*
 * Forces this object's world rotation back to identity every frame, cancelling any rotation it
 * inherits from its parent.
 */
using UnityEngine;

public class EffectInitRotation : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{
		transform.rotation = Quaternion.Euler(Vector3.zero);
	}
}
