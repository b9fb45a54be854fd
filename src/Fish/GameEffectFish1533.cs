/*
 * Plays a boss's capture rounds without camera animations: each round loads one of two alternating
 * prefabs, whose own action timeline triggers the explosion, the catch calculation, coin bursts
 * and its own removal. The extended round loads extendEffectPrefab, adds bigger screen shakes and
 * coin bursts, and lifts the black mask at the end. roundCounter is raised inside both round
 * methods, and its parity chooses the prefab and mirrors the coin positions.
 */
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1533 : GameEffectBossBaseRole
	{
		protected override void Init()
		{
			base.Init();
			bigWinDelayTime = 3.5f;
		}

		protected override void _DieEventRound()
		{
			// _CarrierBallPanel and the screen effect run at 1.8s; the first round and the fight
			// music start at 5.0s.
			base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1.8f), GAction.CallFunc(delegate
			{
				_CarrierBallPanel();
				PlayScreenEffect();
			}), GAction.DelayTime(3.2f), GAction.CallFunc(delegate
			{
				_ModelEffect();
				_CounterEffect(base.transform);
				PlayBlackMask();
				EventCenter.Trigger("special_game_music_end", bgMusic, "");
				EventCenter.Trigger("special_game_music_begin", fightMusic);
			})));
		}

		protected override void _ModelEffect()
		{
			roundCounter++;
			// The counter is raised first, so round 1 loads the "_1" prefab and round 2 the other,
			// and so on alternately.
			string resPath = ((roundCounter % 2 == 0) ? "1533_perspective_jilifankui1" : "1533_perspective_jilifankui1_1");
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", resPath);
			if (gameObject == null)
			{
				Debug.Log("1533 modelGo == null");
				return;
			}
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(explodeTime), GAction.CallFunc(delegate
			{
				_ExplodeEffect();
			}), GAction.DelayTime(explodeFishDieDelayTime), GAction.CallFunc(delegate
			{
				_CaleExplodeFish();
			}), GAction.DelayTime(7.3f - explodeTime - explodeFishDieDelayTime), GAction.RemoveSelf()));
			Vector2 centerPos = new Vector2(4f, -4f);
			Vector2 centerPos2 = new Vector2(-4f, 4f);
			// Odd rounds burst coins at (4,-4) and then (-4,4); even rounds swap them to (-4,4)
			// and then (4,-4).
			if (roundCounter % 2 == 0)
			{
				centerPos = -centerPos;
				centerPos2 = -centerPos2;
			}
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2.4f), GAction.CallFunc(delegate
			{
				GameEffectFakeCoin.Inst().PlayFishPos(seatId, centerPos, 6f, 2f, isBoss: false, isShake: true);
			}), GAction.DelayTime(1.6f), GAction.CallFunc(delegate
			{
				GameEffectFakeCoin.Inst().PlayFishPos(seatId, centerPos2, 6f, 2f, isBoss: false, isShake: true);
			})));
			CameraEffect01();
			OnModelEffectFinish();
			Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
		}

		protected override GameObject _ExtendModelEffect()
		{
			roundCounter++;
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", extendEffectPrefab);
			if (gameObject == null)
			{
				return null;
			}
			// Timeline: explosion, catch calculation and a strong shake at 5s; coins at 5.4s and
			// 6.4s; black mask off and prefab removed at 12.0s.
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(5f), GAction.CallFunc(delegate
			{
				_ExplodeEffect();
				_CaleExplodeFish();
				GameEffect.inst.ScreenShakeCustomize(4f, 0.05f);
			}), GAction.DelayTime(0.4f), GAction.CallFunc(delegate
			{
				GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 2f, isBoss: false, isShake: true);
			}), GAction.DelayTime(1f), GAction.CallFunc(delegate
			{
				GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 2f, isBoss: false, isShake: false);
				GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 4, 3, 100f, isBoss: false, isShake: false);
			}), GAction.DelayTime(5.6f), GAction.CallFunc(delegate
			{
				DisPlayBlackMask();
			}), GAction.RemoveSelf()));
			base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(0.5f), GAction.CallFunc(delegate
			{
				GameEffect.inst.ScreenShakeCustomize(3f, 0.05f);
			})));
			OnModelEffectFinish();
			Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus_last");
			return gameObject;
		}

		protected void CameraEffect01()
		{
			GameObject.Find("Root3D").RunAction(GAction.Sequence(GAction.DelayTime(2.7f), GAction.CallFunc(delegate
			{
				GameEffect.inst.ScreenShakeCustomize(1f, 0.1f);
			}), GAction.DelayTime(1.5f), GAction.CallFunc(delegate
			{
				GameEffect.inst.ScreenShakeCustomize(1f, 0.1f);
			}), GAction.DelayTime(1.25f), GAction.CallFunc(delegate
			{
				GameEffect.inst.ScreenShakeCustomize(2f, 0.1f);
			})));
		}

		protected override void CameraEffect()
		{
		}

		protected override void BossShake()
		{
			GameEffect.inst.ScreenShakeCustomize(1.5f, 0.05f);
			// After 20 pulses (about 1.33s), RemoveSelf removes the fish view's own game object.
			fishView.gameObject.RunAction(GAction.Sequence(GAction.Repeat(GAction.Sequence(GAction.ScaleTo(0.033333335f, 1.05f, 1.05f, 1.05f), GAction.ScaleTo(0.033333335f, 1f, 1f, 1f)), 20u), GAction.RemoveSelf()));
			Audio.PlayEffect("explode");
		}

		protected override void PlayAwakeEffect()
		{
			EventCenter.Trigger("boss_awake", fishId);
			base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(0.5f), GAction.CallFunc(delegate
			{
				EventCenter.Trigger("special_game_music_end", fightMusic, "");
				EventCenter.Trigger("special_game_music_begin", fightMusicAwake);
			})));
			Invoke("PlayScreenEffect", 0.7f);
		}
	}
}
