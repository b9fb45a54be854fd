/*
 * Centres an image on the UI and pulses its alpha between half and full three times at 0.2 seconds
 * per step. It then holds for half a second, fades the image out and destroys the object.
 */
using DG.Tweening;
using UnityEngine;
namespace Fish {
	public class GameEffectBossComing : MonoBehaviour {
		public UnityEngine.UI.Image img;
		private void Start() {
			transform.localPosition = new Vector2 (Position.uiWidth * 0.5f, Position.uiHeight * 0.5f);
			img.gameObject.RunAction(GAction.Sequence(
				GAction.FadeTo(0.2f, 0.5f),
				GAction.FadeTo(0.2f, 1),
				GAction.FadeTo(0.2f, 0.5f),
				GAction.FadeTo(0.2f, 1),
				GAction.FadeTo(0.2f, 0.5f),
				GAction.FadeTo(0.2f, 1),
				GAction.DelayTime(0.5f),
				GAction.FadeTo(0.5f, 0),
				GAction.CallFunc(()=> {
					Object.Destroy(this.gameObject);
				})
			));
		}
	}
}
