/*
 * Start shows a warning popup under the EffectUpperRoot object, plays a warning sound, pauses
 * music and invokes _BossComingEffect 2.7 seconds later. That method loads an unparented cutscene
 * prefab, plays its background sound and destroys the prefab and this object after 21 seconds. At
 * 17 seconds it stops effects and resumes music, and a failed load destroys this object at once.
 */
using UnityEngine;
namespace Fish {
	public class GameEffectEnter1601 : GameEffectEnter {
		void OnEnable() {
			EventCenter.Listen("boss_cg_end", OnCGEnd);
		}

		void OnDisable() {
			EventCenter.Ignore("boss_cg_end", OnCGEnd);
		}

		void OnCGEnd(params object[] arr) {
		}

		protected override void _BossComingEffect() {
			var explode = Asset.LoadPrefab(null, "effect", "c_chuchang_qilinBOSS", true);
			if(explode == null) {
				Object.Destroy(gameObject);
				return;
			}
			Object.Destroy(gameObject, 21f);
			Object.Destroy(explode, 21f);
			Audio.PlayEffect("boss_bg_1601");

			gameObject.RunAction(GAction.Sequence(
				GAction.DelayTime(17f),
				GAction.CallFunc(() => {
					Audio.StopEffect();
					Audio.ContinueMusic();
				})
			));
		}

		void Start() {
			PlayEffect();
		}

		void PlayEffect() {
			Asset.LoadPrefab(GameObject.FindGameObjectWithTag("EffectUpperRoot").transform, "ui_boss_coming", "boss_coming_1601", true);
			Invoke("_BossComingEffect", 2.7f);
			Audio.PlayEffect("boss_coming_warning");
			Audio.PauseMusic();
		}
	}
}
