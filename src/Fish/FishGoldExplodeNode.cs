/*
 * Holds a size and a center point, zero by default, and has no behaviour of its own.
 */
using UnityEngine;
using Logger = Debugger.Logger;


namespace Fish
{
	public class FishGoldExplodeNode : MonoBehaviour
	{
		public float size;
		public Vector3 center = Vector3.zero;
	}
}
