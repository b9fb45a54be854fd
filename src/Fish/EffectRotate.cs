/*
 * Rotates the object every frame by the rotate angles unless they are zero or paused; Pause and
 * Resume toggle the spin.
 */
using UnityEngine;

namespace Fish {
	public class EffectRotate : MonoBehaviour {
		public Vector3 rotate = Vector3.zero;
		bool isPause = false;
		// Update is called once per frame
		void Update () {
			if(rotate != Vector3.zero && isPause == false)
			{
				transform.Rotate(rotate);
			}
		}

		public void Pause() {
			isPause = true;
		}

		public void Resume() {
			isPause = false;
		}
	}
}
