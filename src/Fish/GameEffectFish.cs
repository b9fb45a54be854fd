/*
 * Spawns fish-related visuals in response to global events: boss effects when a fish spawns,
 * entrance effects when a special fish arrives, death effects on catches, and gold bursts when
 * bodies explode. Spawn and arrival handlers normalize the resource id with Utils.GetFishResId,
 * map it to a prefab and effect component, and then tag the effect with the fish. Catch handling
 * reads the fish config's dieEffect codes and plays each one. Subscriptions live only between
 * OnEnable and OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	public class GameEffectFish : MonoBehaviour
	{
		/// <summary>
		/// The three catch-type events share OnEventFishCatch, so each must carry the seat at
		/// arr[1] and the fish id at arr[3].
		/// </summary>
		void OnEnable()
		{
			EventCenter.Listen("fish_new", OnEventFishNew);
			EventCenter.Listen("fish_body_explode", OnEventFishBodyExplode);
			EventCenter.Listen("catch_success", OnEventFishCatch);
			EventCenter.Listen("inner_skill_explode_fish", OnEventFishCatch);
			EventCenter.Listen("inner_laser_hit_fish", OnEventFishCatch);
			EventCenter.Listen("special_fish_coming", OnEventSpecialFishEnter);
		}

		void OnDisable()
		{
			EventCenter.Ignore("fish_new", OnEventFishNew);
			EventCenter.Ignore("fish_body_explode", OnEventFishBodyExplode);
			EventCenter.Ignore("catch_success", OnEventFishCatch);
			EventCenter.Ignore("inner_skill_explode_fish", OnEventFishCatch);
			EventCenter.Ignore("inner_laser_hit_fish", OnEventFishCatch);
			EventCenter.Ignore("special_fish_coming", OnEventSpecialFishEnter);
		}

		/// <summary>
		/// The payload is fish id, raw resource id and last-wave flag. The id is normalized before
		/// the switch, so variant ids resolve to these cases. Unlisted ids create no effect.
		/// </summary>
		void OnEventFishNew(params object[] arr)
		{
			int fishId = (int)arr[0];
			int fishResId = (int)arr[1];
			fishResId = Utils.GetFishResId(fishResId);
			bool isLastWave = (bool)arr[2];
			GameEffectBossBase effect = null;
			switch (fishResId)
			{
				case 1501:
					effect = GameEffect.inst.AddEffect<GameEffectFish1501>("1501_effect");
					break;
				case 1502:
					effect = GameEffect.inst.AddEffect<GameEffectBossBase>("1502_effect");
					break;
				case 1503:
					effect = GameEffect.inst.AddEffect<GameEffectFish1503>("1503_effect");
					break;
				case 1504:
					effect = GameEffect.inst.AddEffect<GameEffectFish1504>("1504_effect");
					break;
				case 1505:
					effect = GameEffect.inst.AddEffect<GameEffectFish1505>("1505_effect");
					break;
				case 1506:
					effect = GameEffect.inst.AddEffect<GameEffectFish1506>("1506_effect");
					break;
				case 1507:
					effect = GameEffect.inst.AddEffect<GameEffectBossBase>("1507_effect");
					break;
				case 1508:
					effect = GameEffect.inst.AddEffect<GameEffectFish1508>("1508_effect");
					break;
				case 1509:
					effect = GameEffect.inst.AddEffect<GameEffectFish1509>("1509_effect");
					break;
				case 1510:
					effect = GameEffect.inst.AddEffect<GameEffectFish1510>("1510_effect");
					break;
				case 1512:
					effect = GameEffect.inst.AddEffect<GameEffectFish1512>("1512_effect");
					break;
				case 1601:
					effect = GameEffect.inst.AddEffect<GameEffectFish1601>("1601_effect");
					break;
				case 1525:
					effect = GameEffect.inst.AddEffect<GameEffectFish1525>("1525_effect");
					break;
				case 1526:
					effect = GameEffect.inst.AddEffect<GameEffectFish1526>("1526_effect");
					break;
				case 1527:
					effect = GameEffect.inst.AddEffect<GameEffectFish1527>("1527_effect");
					break;
				case 1528:
					effect = GameEffect.inst.AddEffect<GameEffectFish1528>("1528_effect");
					break;
				case 1529:
					effect = GameEffect.inst.AddEffect<GameEffectFish1529>("1529_effect");
					break;
				case 1530:
					effect = GameEffect.inst.AddEffect<GameEffectFish1530>("1530_effect");
					break;
				case 1531:
					effect = GameEffect.inst.AddEffect<GameEffectFish1531>("1531_effect");
					break;
				case 1532:
					effect = GameEffect.inst.AddEffect<GameEffectFish1532>("1532_effect");
					break;
				case 1533:
					effect = GameEffect.inst.AddEffect<GameEffectFish1533>("1523_effect");
					break;
				case 1534:
					effect = GameEffect.inst.AddEffect<GameEffectFish1534>("1534_effect");
					break;
				case 1535:
					effect = GameEffect.inst.AddEffect<GameEffectFish1535>("1535_effect");
					break;
				case 1536:
					effect = GameEffect.inst.AddEffect<GameEffectFish1536>("1536_effect");
					break;
			}
			// The fields are assigned after AddEffect returns. If that instantiates a prefab,
			// Awake and OnEnable run before fishId and isLastWave are set, while Start runs later.
			if (effect != null)
			{
				effect.fishId = fishId;
				effect.isLastWave = isLastWave;
			}
		}

		/// <summary>
		/// Unlike the drop handlers, this one picks the single-mode or multiplayer view for all
		/// three events. A fish view that is gone or has no config shows no death effect.
		/// </summary>
		void OnEventFishCatch(params object[] arr)
		{
			int seatId = (int)arr[1];
			int fishId = (int)arr[3];
			FishView fishView;
			if (Game.isSingleMode)
			{
				fishView = GameViewSingleMode.inst.GetFishByFishId(fishId);
			}
			else
			{
				fishView = GameView.inst.GetFishByFishId(fishId);
			}
			if (fishView == null)
			{
				return;
			}
			Vector2 fishPos;
			if (Game.isSingleMode)
			{
				fishPos = GameViewSingleMode.inst.GetFishPosUI(fishId);
			}
			else
			{
				fishPos = GameView.inst.GetFishPosUI(fishId);
			}

			Config.Fish config = Config.GetFish(fishView.fishResId);
			if (config == null)
			{
				return;
			}

			// Every code in dieEffect plays, in array order. For example, [2, 21, 41] runs the
			// catch animation, a screen shake and a flash at fishPos. Codes 22 and 23 both call
			// ScreenShake_2, and codes not listed here are ignored.
			foreach (int effect in config.dieEffect)
			{
				switch (effect)
				{
					case 0: GameEffect.inst.DieEffectStopAnim(fishView); break;
					case 1: GameEffect.inst.DieEffectFastAnim(fishView); break;
					case 2: GameEffect.inst.DieEffectCatchAnim(fishView); break;
					case 3: GameEffect.inst.DieEffectZoomOutFade(fishView); break;
					case 4: GameEffect.inst.DieEffectRandRotate(fishView); break;
					case 5: GameEffect.inst.DieEffectZoomIn1(fishView); break;
					case 6: GameEffect.inst.DieEffectZoomIn2(fishView); break;
					case 8: GameEffect.inst.DieEffectShake(fishView); break;
					case 11: GameEffect.inst.DieEffectFadeout1(fishView); break;
					case 12: GameEffect.inst.DieEffectFadeout2(fishView); break;
					case 13: GameEffect.inst.DieEffectRotateFade(fishView); break;
					case 16: GameEffect.inst.DieEffectRotateFade2(fishView); break;
					// Screen shakes and particle effects use only the fish's UI position or
					// nothing at all. The other cases act on the fish view itself.
					case 21: GameEffect.inst.ScreenShake_1(); break;
					case 22: GameEffect.inst.ScreenShake_2(); break;
					case 23: GameEffect.inst.ScreenShake_2(); break;
					case 31: GameEffect.inst.Star_Particle_Small(fishPos); break;
					case 32: GameEffect.inst.Star_Particle_Big(fishPos); break;
					case 33: GameEffect.inst.Smoke_Particle(fishPos); break;
					case 34: GameEffect.inst.Firework_Particle(fishPos); break;
					case 41: GameEffect.inst.Explode_Flash(fishPos); break;
					case 42: GameEffect.inst.Gold_Explode(fishPos); break;
					case 43: GameEffect.inst.Firework_Blue(fishPos); break;
					case 44: GameEffect.inst.Firework_Yellow(fishPos); break;
					case 46: GameEffect.inst.GoldBigExplode(fishView); break;
				}
			}
		}

		/// <summary>
		/// Most resource ids use the generic GameEffectEnter. A few get a dedicated subclass, and
		/// 1505 and 1506 use a differently named prefab. Both the fish id and the normalized
		/// resource id are written onto the effect.
		/// </summary>
		void OnEventSpecialFishEnter(params object[] arr)
		{
			int fishId = (int)arr[0];
			int fishResId = (int)arr[1];
			fishResId = Utils.GetFishResId(fishResId);
			GameEffectEnter effect = null;
			switch (fishResId)
			{
				case 1401:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1401_effect_enter");
					break;
				case 1402:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1402_effect_enter");
					break;
				case 1403:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1403_effect_enter");
					break;
				case 1406:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1406_effect_enter");
					break;
				case 1407:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1407_effect_enter");
					break;
				case 1408:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1408_effect_enter");
					break;
				case 1409:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1409_effect_enter");
					break;
				case 1410:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1410_effect_enter");
					break;
				case 1501:
					effect = GameEffect.inst.AddEffect<GameEffectEnter1501>("1501_effect_enter");
					break;
				case 1502:
					effect = GameEffect.inst.AddEffect<GameEffectEnter1502>("1502_effect_enter");
					break;
				case 1503:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1503_effect_enter");
					break;
				case 1504:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1504_effect_enter");
					break;
				case 1505:
					effect = GameEffect.inst.AddEffect<GameEffectEnter1505>("1505_enterEffect");
					break;
				case 1506:
					effect = GameEffect.inst.AddEffect<GameEffectEnter1506>("1506_enterEffect");
					break;
				case 1507:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1507_effect_enter");
					break;
				case 1525:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1525_effect_enter");
					break;
				case 1526:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1526_effect_enter");
					break;
				case 1527:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1527_effect_enter");
					break;
				case 1528:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1528_effect_enter");
					break;
				case 1529:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1529_effect_enter");
					break;
				case 1532:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1532_effect_enter");
					break;
				case 1533:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1533_effect_enter");
					break;
				case 1534:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1534_effect_enter");
					break;
				case 1508:
					effect = GameEffect.inst.AddEffect<GameEffectEnter1508>("1508_effect_enter");
					break;
				case 1512:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1512_effect_enter");
					break;
				case 1536:
					effect = GameEffect.inst.AddEffect<GameEffectEnter>("1536_effect_enter");
					break;
			}

			if (effect != null)
			{
				effect.fishId = fishId;
				effect.fishResId = fishResId;
			}
		}

		/// <summary>
		/// arr[0] holds the list of positions. Each one gets its own gold burst, and an empty list
		/// spawns nothing.
		/// </summary>
		void OnEventFishBodyExplode(params object[] arr)
		{
			List<Vector2> listPos = (List<Vector2>)arr[0];
			for (int i = 0, size = listPos.Count; i < size; i++)
			{
				Vector2 fishPos = listPos[i];
				// 先将位置换算到本地坐标，再创建
				Vector2 trans = transform.InverseTransformPoint(fishPos);
				ParticleSystem ps = Asset.LoadPrefab<ParticleSystem>(transform, "effect", "gold_explode");
				ps.transform.localPosition = trans;
				var main = ps.main;
				// Each burst destroys its own GameObject when the system stops. Otherwise spent
				// particle objects would pile up under this transform.
				main.stopAction = ParticleSystemStopAction.Destroy;
			}
		}
	}
}
