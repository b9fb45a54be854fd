/*
 * Loads its own entrance effect under this object, plays an entrance sound keyed by fishResId and
 * destroys the effect after ten seconds.
 */
using UnityEngine;
namespace Fish
{
	public class GameEffectEnter1502 : GameEffectEnter
	{
		private void Start()
		{
			_BossComingEffect();
		}

		protected override void _BossComingEffect()
		{
			var go = Asset.LoadPrefab(transform, "effect", "effect_chuchang_mry01", true);
			if (go == null)
			{
				return;
			}
			Audio.PlayEffect("boss_" + fishResId + "_enter");
			Destroy(go, 10);
		}
	}
}
