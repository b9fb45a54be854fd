/*
 * Plays a boss's capture sequence with a model prefab, a whirlpool and perspective-camera
 * animations. A catch event of type 3 stores the round data, shakes the boss, flashes its view and
 * starts _DieEventRound, which schedules the timed steps. After 3.5s a delayed callback loads
 * modelPrefab, modelAnimator and whirlPool, and the later round methods read these fields. Those
 * methods null-check the model and whirlpool, so a failed load only skips their animations. Init
 * must run first, because CameraEffect needs the perspective camera it finds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1532 : GameEffectBossBaseRole
	{
		private Animator modelAnimator;

		private Animator cameraAnimator;

		private Camera perspectiveCamera;

		private GameObject modelPrefab;

		private GameObject whirlPool;

		protected override void Init()
		{
			base.Init();
			bigWinDelayTime = 3.5f;
			// Without this camera object Init returns early, and perspectiveCamera and
			// cameraAnimator stay null.
			GameObject gameObject = GameObject.Find("Camera_PerspectiveEffect");
			if (!(gameObject != null))
			{
				return;
			}
			perspectiveCamera = gameObject.GetComponent<Camera>();
			if (!(perspectiveCamera == null))
			{
				cameraAnimator = perspectiveCamera.GetComponent<Animator>();
			}
		}

		protected override void OnEventFishDie(params object[] arr)
		{
			// arr[0] is the fish id and arr[2] the death type; type 3 is left to the catch path,
			// and any other death of this fish destroys the effect.
			int num = (int)arr[0];
			int num2 = (int)arr[2];
			if (num == fishId && num2 != 3)
			{
				if (isLastWave)
				{
					EventCenter.Trigger("special_game_music_end", bgMusic);
				}
				Object.Destroy(base.gameObject);
			}
		}

		protected override void OnEventCatchBoss(params object[] arr)
		{
			if ((int)arr[3] != fishId)
			{
				return;
			}
			int num = (int)arr[0];
			seatId = (int)arr[1];
			catchWeaponId = (int)arr[5];
			// Entries 8 to 11 are optional, so shorter payloads keep the inherited values.
			if (arr.Length > 8)
			{
				isCarrierBall = (bool)arr[8];
			}
			if (arr.Length > 9)
			{
				awakeRound = (int)arr[9];
			}
			if (arr.Length > 10)
			{
				maxRound = (int)arr[10];
			}
			if (arr.Length > 11)
			{
				boxId = (int)arr[11];
			}
			if (num == 3)
			{
				// The round from the message is counted from zero, so arr[6] = 2 gives round 3;
				// maxRound is raised by one as well.
				round = (uint)((int)arr[6] + 1);
				maxRound++;
				// Going through ToString lets the gain arrive as either a number or a string.
				gain = long.Parse(arr[7].ToString());
				if (seatId == Game.seatId)
				{
					// Only the local player's seat registers the 60-second property event, so
					// evtId stays unset for other seats.
					evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, gain);
				}
				Audio.PlayEffect("boss_" + fishView.fishResId + "_shout");
				BossShake();
				GameEffect.inst.GoldBigExplode(fishView);
				_DieEventRound();
				FishViewFlash();
				if ((List<MsgCommonItem>)arr[4] != null)
				{
					for (int i = 0; i < ((List<MsgCommonItem>)arr[4]).Count; i++)
					{
						MsgCommonItem msgCommonItem = ((List<MsgCommonItem>)arr[4])[i];
						// An item goes into dropList once for each matching entry in dropItemId,
						// so repeated ids there add it more than once.
						int[] array = dropItemId.ToArray();
						foreach (int num2 in array)
						{
							if (msgCommonItem.itemId == num2)
							{
								dropList.Add(msgCommonItem.itemId);
							}
						}
					}
				}
			}
			else
			{
				Object.Destroy(base.gameObject);
			}
		}

		private void FishViewFlash()
		{
			if (fishView != null)
			{
				FishView1532 target = fishView as FishView1532;
				// Timeline: at 0.1s the bone animation freezes; at 1.3s it resumes at 1.5x, the
				// view moves under this effect and its model's local scale and position are
				// multiplied by 100; at 4.3s the view is destroyed.
				base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(0.1f), GAction.CallFunc(delegate
				{
					target.animatorBone.speed = 0f;
				}), GAction.DelayTime(1.2f), GAction.CallFunc(delegate
				{
					target.animatorBone.speed = 1.5f;
					target.transform.SetParent(base.transform);
					target.model.transform.localScale = Vector3.one * 100f;
					target.model.transform.localPosition *= 100f;
				}), GAction.DelayTime(3f), GAction.CallFunc(delegate
				{
					Object.Destroy(target.gameObject);
				})));
			}
		}

		protected override void _DieEventRound()
		{
			// Both sequences start at 3.5s, so the model is loaded about 3.2s before _ModelEffect
			// reads modelAnimator at 6.7s.
			base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(3.5f), GAction.CallFunc(delegate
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
			base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(3.5f), GAction.CallFunc(delegate
			{
				modelPrefab = Asset.LoadPrefab(base.transform, "effect", "1532_moyuan_prefab_effect");
				modelAnimator = modelPrefab.GetComponentInChildren<Animator>();
				if (modelAnimator != null)
				{
					modelAnimator.Play("effect_enter");
				}
				whirlPool = Asset.LoadPrefab(base.transform, "effect", "moyuan_scene_effect_xuanwo");
				if (whirlPool != null)
				{
					whirlPool.transform.localScale = Vector3.zero;
					// The whirlpool starts at zero scale and grows to full size over 0.5s.
					whirlPool.RunAction(GAction.Sequence(GAction.ScaleTo(0.5f, 1f, 1f, 1f)));
				}
				UI.perspectiveCamera.GetComponent<Animator>().Play("1532_skill_enter");
				Audio.PlayEffect("boss_1532_bonus_start");
			})));
		}

		protected override void _ModelEffect()
		{
			base._ModelEffect();
			if (modelAnimator != null)
			{
				modelAnimator.CrossFade("effect_1", 0.3f);
			}
			// These two steps run only on the last round (roundCounter equals round): after
			// roundTime the whirlpool shrinks away, and after roundTime + 3s the model fades out
			// over 1s and is removed.
			if (roundCounter == (long)round && modelPrefab != null)
			{
				modelPrefab.RunAction(GAction.Sequence(GAction.DelayTime(roundTime + 3f), GAction.BlendTo(1f, 0f), GAction.RemoveSelf()));
			}
			if (roundCounter == (long)round && whirlPool != null)
			{
				whirlPool.RunAction(GAction.Sequence(GAction.DelayTime(roundTime), GAction.ScaleTo(0.5f, 0f, 0f, 0f)));
			}
			CameraEffect();
		}

		protected override GameObject _ExtendModelEffect()
		{
			if (modelAnimator != null)
			{
				modelAnimator.CrossFade("effect_2", 0.5f);
			}
			if (modelPrefab != null)
			{
				// The model and the whirlpool are removed 2s before the extended round ends.
				modelPrefab.RunAction(GAction.Sequence(GAction.DelayTime(extendRoundTime - 2f), GAction.RemoveSelf()));
			}
			if (whirlPool != null)
			{
				whirlPool.RunAction(GAction.Sequence(GAction.DelayTime(extendRoundTime - 2f), GAction.RemoveSelf()));
			}
			// The empty callback only spaces out the steps: coins burst from the fish position at
			// 4.3s and spread across the screen at 4.45s.
			base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2.3f), GAction.CallFunc(delegate
			{
			}), GAction.DelayTime(2f), GAction.CallFunc(delegate
			{
				GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 3f, isBoss: false, isShake: false);
			}), GAction.DelayTime(0.15f), GAction.CallFunc(delegate
			{
				GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 4, 3, 100f, isBoss: false, isShake: false);
			})));
			CameraEffect01();
			return base._ExtendModelEffect();
		}

		protected override void _ExplodeEffect()
		{
			_AwakeExplodeEffect();
			// The counter goes up only after the awake explosion has been triggered.
			counterGo.NumberAdd();
		}

		protected override void DealSmallFishDie(Dictionary<int, List<MsgCommonItem>> catchFishes)
		{
			foreach (KeyValuePair<int, List<MsgCommonItem>> catchFish in catchFishes)
			{
				int key = catchFish.Key;
				// Only the first item in each caught fish's list supplies the count for the
				// explosion event.
				MsgCommonItem msgCommonItem = catchFish.Value[0];
				EventCenter.Trigger("inner_skill_explode_fish", 3, seatId, 0, key, msgCommonItem.itemCount, 1f, 0, false, 0);
				GameView.inst.FishDie(key, 3, seatId);
			}
		}

		protected void CameraEffect01()
		{
			cameraAnimator.Play("1532_skill_2");
		}

		protected override void PlayEndEffect()
		{
			base.PlayEndEffect();
			base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(9f), GAction.CallFunc(delegate
			{
				// The bool cast uses Unity's check for a live object, so a destroyed camera skips
				// the animator reset 9s later.
				if ((bool)perspectiveCamera)
				{
					perspectiveCamera.GetComponent<Animator>().Play("default");
				}
			})));
		}

		protected override void CameraEffect()
		{
			if (!(perspectiveCamera == null))
			{
				cameraAnimator.Play("1532_skill_1");
				// At 2.1s Root3D stretches to (2,2,1) over 0.1s with a cubic ease, settles back
				// over 0.9s, then the screen shakes at about 3.1s.
				GameObject.Find("Root3D").RunAction(GAction.Sequence(GAction.DelayTime(2.1f), GAction.ScaleTo(0.1f, 2f, 2f, 1f).Ease(EaseType.CubicOut), GAction.ScaleTo(0.9f, 1f, 1f, 1f), GAction.CallFunc(delegate
				{
					GameEffect.inst.ScreenShakeCustomize(2f, 0.1f);
				})));
			}
		}

		protected override void BossShake()
		{
			GameEffect.inst.ScreenShakeCustomize(1.5f, 0.05f);
			// Each pulse lasts 1/15s (two halves of 1/30s), so 20 pulses after the 0.1s delay end
			// at about 1.43s.
			fishView.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(0.1f), GAction.Repeat(GAction.Sequence(GAction.ScaleTo(0.033333335f, 1.05f, 1.05f, 1.05f), GAction.ScaleTo(0.033333335f, 1f, 1f, 1f)), 20u)));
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
			// Invoke finds the method by its name, so renaming PlayScreenEffect would silently
			// stop this call.
			Invoke("PlayScreenEffect", 0.7f);
		}
	}
}
