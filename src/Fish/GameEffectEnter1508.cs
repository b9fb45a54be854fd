/*
 * Runs a timed entrance on this object. It loads an entrance prefab at once, shakes the screen and
 * loads a second effect 4.18 seconds later, and removes the object 4 seconds after that, with the
 * entrance sound started alongside.
 */
using UnityEngine;
namespace Fish
{
	public class GameEffectEnter1508 : GameEffectEnter
	{
		private void Start()
		{
			_BossComingEffect();
		}

		protected override void _BossComingEffect()
		{
			gameObject.RunAction(GAction.Sequence(
				GAction.CallFunc(() => {
					Asset.LoadPrefab(transform, "effect", "fish_hl_enterEffect", true);
				}),
				GAction.DelayTime(4.18f),
				GAction.CallFunc(()=> {
					GameEffect.inst.ScreenShakeCustomize(2.8f, 0.02f);
					Asset.LoadPrefab(transform, "effect", "effect_longhou_lv", true);
				}),
				GAction.DelayTime(4f),
				GAction.RemoveSelf()
			));
			Audio.PlayEffect("boss_" + fishResId + "_enter");
		}
	}
}
