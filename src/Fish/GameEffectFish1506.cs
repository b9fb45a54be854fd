/*
 * Drives the round-based bonus of a boss fish after it is caught. The death round waits 1.5 s,
 * then flies a carrier from the fish's UI position to the screen centre and shows the counter.
 * Three seconds later it starts the first model round. Each model round loads a fresh model and
 * bumps roundCounter. After explodeTime it adds to the counter and shakes the screen, and after
 * explodeFishDieDelayTime it settles the explosion. Settlement either reports locally in single
 * mode or sends a boss-explode request when the seat is the local player's or the player's own
 * robot. The final round fades the model out and stops the bonus sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1506 : GameEffectBossBase
	{
		private GameObject modelGo;

		private void Start()
		{
			base.Init();
		}

		/// <summary>
		/// Freezes the fish's bone animator for 0.75 s and then restores the speed it had before,
		/// captured in the closure. Nothing happens if there is no fish view.
		/// </summary>
		private void EnterEffect()
		{
			if (this.fishView == null)
			{
				return;
			}
			float speed = this.fishView.animatorBone.speed;
			this.fishView.animatorBone.speed = 0f;
			base.gameObject.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.DelayTime(0.75f),
				GAction.CallFunc(delegate()
				{
					this.fishView.animatorBone.speed = speed;
				})
			}));
		}

		protected override void _DieEventRound()
		{
			Vector2 fishPos;
			// Single mode and multiplayer keep fish positions in different views, so the carrier's
			// start point is read from the one that matches the mode.
			if (Game.isSingleMode)
			{
				fishPos = GameViewSingleMode.inst.GetFishPosUI(this.fishId);
			}
			else
			{
				fishPos = GameView.inst.GetFishPosUI(this.fishId);
			}
			base.gameObject.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.DelayTime(1.5f),
				GAction.CallFunc(delegate()
				{
					this._CarrierEffect(fishPos);
					this._CarrierBallPanel();
				}),
				GAction.DelayTime(3f),
				GAction.CallFunc(delegate()
				{
					this._ModelEffect();
				})
			}));
		}

		protected override void _ModelEffect()
		{
			// The counter is bumped before anything else, so the final-round check and the sound
			// stop below see the round that is now starting, starting from 1.
			this.roundCounter += 1;
			// The previous round's model is destroyed before the new one loads, so only one model
			// exists at a time.
			if (this.modelGo != null)
			{
				UnityEngine.Object.Destroy(this.modelGo);
			}
			this.modelGo = Asset.LoadPrefab(base.transform, "effect", this.effectPrefab, true);
			if (this.modelGo == null)
			{
				Debug.LogWarning("modelGo == null : " + this.fishId);
				return;
			}
			this.modelGo.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.DelayTime(this.explodeTime),
				GAction.CallFunc(delegate()
				{
					this.counterGo.AddEffect();
					this.counterGo.NumberAdd();
					GameEffect.inst.ScreenShake_2();
				}),
				GAction.DelayTime(this.explodeFishDieDelayTime),
				GAction.CallFunc(delegate()
				{
					this._CaleExplodeFish();
				})
			}));
			// When this is the last round, the counter disappears and the bonus sound stops two
			// seconds after the explosion. The model then fades over one second and removes
			// itself.
			if (this.roundCounter == this.round)
			{
				this.modelGo.RunAction(GAction.Sequence(new GAction[]
				{
					GAction.DelayTime(this.explodeTime + 2f),
					GAction.CallFunc(delegate()
					{
						this.counterGo.DisappareEffect(0f);
						Audio.StopEffect("boss_" + this.fishView.fishResId + "_bonus");
					}),
					GAction.BlendTo(1f, 0f),
					GAction.RemoveSelf()
				}));
			}
			base.OnModelEffectFinish();
			// From the second round on, the bonus sound still playing from the previous round is
			// stopped before it is started again.
			if (this.roundCounter != 1L)
			{
				Audio.StopEffect("boss_" + this.fishView.fishResId + "_bonus");
			}
			Audio.PlayEffect("boss_" + this.fishView.fishResId + "_bonus", false, null);
		}

		protected override void PlayEndEffect()
		{
			base.PlayEndEffect();
		}

		protected override void _CarrierEffect(Vector2 _fishPos)
		{
			// Both endpoints share z = -400: the carrier starts at the fish's UI position after
			// _CarrierEffectPositionRestrcit adjusts it, and it moves to the origin.
			Vector3 vector = new Vector3(_fishPos.x, _fishPos.y, -400f);
			Vector3 vector2 = new Vector3(0f, 0f, -400f);
			this.carrierGo = Asset.LoadPrefab(base.transform, "effect", this.carrierPrefab, true);
			if (this.carrierGo == null)
			{
				Debug.LogWarning("carrierGo == null :" + this.fishId);
				return;
			}
			// The carrier starts at zero scale and the drop_ray effect spawns at the same
			// restricted point. After 0.667 s the carrier grows to full size over 0.667 s.
			this.carrierGo.transform.localScale = Vector3.zero;
			Vector3 fishPosRestrcit = this._CarrierEffectPositionRestrcit(vector);
			this.carrierGo.transform.localPosition = fishPosRestrcit;
			this.carrierGo.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.CallFunc(delegate()
				{
					GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", "drop_ray", true);
					if (gameObject == null)
					{
						Debug.LogWarning("drop_ray == null : " + this.fishId);
						return;
					}
					gameObject.transform.localPosition = fishPosRestrcit;
				}),
				GAction.DelayTime(0.6666667f),
				GAction.ScaleTo(0.6666667f, 1f, 1f, 1f),
				GAction.DelayTime(0.6666667f),
				GAction.CallFunc(delegate()
				{
					this._CounterEffect(base.transform);
					EventCenter.Trigger("special_game_music_end", new object[]
					{
						"bg_boss_coming",
						""
					});
					EventCenter.Trigger("special_game_music_begin", new object[]
					{
						"boss_event_start"
					});
				}),
				GAction.MoveTo(1f, vector2).Ease(EaseType.CubicOut),
				GAction.CallFunc(delegate()
				{
					// The counter is moved under this object just before RemoveSelf takes the
					// carrier away, so the counter stays in place after the carrier goes.
					this.counterGo.transform.SetParent(base.transform);
				}),
				GAction.RemoveSelf()
			}));
			Audio.PlayEffect("boss_" + this.fishView.fishResId + "_carrier", false, null);
		}

		protected override void _CaleExplodeFish()
		{
			// In single mode the catch is reported locally: the payout is roundCounter × 2000, so
			// round 3 gives 6000. The BI id is 123130 + roundCounter, so round 2 reports 123132.
			if (Game.isSingleMode)
			{
				EventCenter.Trigger("boss_catch_round", new object[]
				{
					this.fishId,
					this.roundCounter,
					this.roundCounter * 2000L
				});
				GameEffectFakeCoin.Inst().PlayFishPos(this.seatId, 6f, 1f, true, true);
				int bi_id = 123130 + (int)this.roundCounter;
				BI.Inst.ReportBi(bi_id, new object[]
				{
					GuideManager.inst.guideStepId
				});
			}
			else
			{
				// In multiplayer only the client owning the seat, or owning the robot at that
				// seat, sends the explode request. Any other client returns here and also skips
				// the voice line below.
				if (Game.seatId != this.seatId && !RobotModel.isMyRobot(this.seatId))
				{
					return;
				}
				List<int> fishesInRangeEvenly = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10f, 2f);
				NetSender.BossExplode(this.fishId, fishesInRangeEvenly, this.roundTime, this.seatId);
			}
			// The extra voice line plays only on round 5, and only when that audio option is on.
			if (Game.isLzlAudioOpen && this.roundCounter == 5L)
			{
				Audio.PlayEffect("linzhiling_bosslast", false, null);
			}
		}
	}
}
