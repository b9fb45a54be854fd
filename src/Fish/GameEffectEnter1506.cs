/*
 * Loads a model animation under this object, turns it 180 degrees when the local seat id is above
 * 2, and plays its entrance sound. Update counts frame time and, at 4.7 seconds, loads an
 * explosion and destroys the object three seconds later; flag stops a repeat. Freeze and unfreeze
 * events are heard only while the object is enabled. They set the model animator speed to 0 or 1,
 * and a freeze also takes 10 or 13 seconds off the timer when a model exists.
 */
using DG.Tweening;
using UnityEngine;
namespace Fish {
	public class GameEffectEnter1506 : GameEffectEnter {
		private GameObject modelGo;
		private Animator modelAnimator;
		private Animator screenEffectAnimator;
		private float timer;
		private bool flag;

		void OnEnable() {
			EventCenter.Listen("evt_freeze", OnFreeze);
			EventCenter.Listen("evt_unfreeze", UnFreeze);
		}

		void OnDisable() {
			EventCenter.Ignore("evt_freeze", OnFreeze);
			EventCenter.Ignore("evt_unfreeze", UnFreeze);
		}

		// Use this for initialization
		void Start() {
			_BossComingEffect();
		}

		protected override void _BossComingEffect() {
			modelGo = Asset.LoadPrefab(transform, "effect", "e_longguixuanzhuan_001", true);
			if(modelGo == null) {
				Debug.LogWarning("modelGo == null: 1506");
				return;
			}
			modelAnimator = modelGo.GetComponentInChildren<Animator>();
			if(Game.seatId > 2) {
				modelGo.transform.Rotate(new Vector3(0, 0, 180));
			}

			Audio.PlayEffect("boss_1506_enter");
		}

		private void OnFreeze(params object[] arr) {
			if(modelAnimator == null) {
				return;
			}
			modelAnimator.speed = 0;
			// Example: a freeze at timer 2 with prolong off gives -8, so the explosion comes 12.7
			// seconds of updates later instead of 2.7.
			timer -= Wing.inst.prolong ? 13 : 10;
		}

		private void UnFreeze(params object[] arr) {
			if(modelAnimator == null) {
				return;
			}
			modelAnimator.speed = 1;
		}

		private void ExplodeEffect() {
			var explodeGo = Asset.LoadPrefab(transform, "effect", "public_baozha01", true);
			if(explodeGo == null) {
				Debug.LogWarning("explodeGo == null: 1506");
				return;
			}
			var vector2 = Position.Percent2ValueUI(0.25f, 0);
			explodeGo.transform.localPosition = vector2;
			GameObject.Destroy(gameObject, 3);
		}

		private void Update() {
			if(flag) {
				return;
			}
			timer += Time.deltaTime;
			if(timer < 4.7f) {
				return;
			}
			ExplodeEffect();
			flag = true;
		}
	}
}
