/*
 * Runs a boss's round sequence with a separate final round. After the death event it waits 1.5 s,
 * shows the carrier, and after 3 s starts either a normal round or the final round, depending on
 * roundCounter. Each round loads its own prefab, which times the explosion, the fish settlement
 * and its own removal. OnModelEffectFinish then schedules the next step by method name with
 * Invoke, so renaming _ModelEffect, _ModelEffectFinal or PlayEndEffect would break the chain
 * silently.
 */
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1508 : GameEffectBossBase
	{
		protected override void _DieEventRound()
		{
			Vector2 fishPos = GameView.inst.GetFishPosUI(this.fishId);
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
					// With round 1, the counter is still 0 here, so the only round is played as
					// the final one.
					if (this.roundCounter < this.round)
					{
						this._ModelEffect();
					}
					else
					{
						this._ModelEffectFinal();
					}
				})
			}));
		}

		protected override void _ModelEffect()
		{
			this.roundCounter += 1;
			string text = "effect_prefab_hl";
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", text, true);
			if (gameObject == null)
			{
				Debug.LogWarning("modelGo == null : " + this.fishId);
				return;
			}
			// The timeline runs 0.7 s to a pre-explosion with a camera zoom, then 0.9 s to the
			// main explosion, then explodeFishDieDelayTime to settlement, then waits out the rest
			// of roundTime minus explodeTime. The prefab therefore lives 1.6 + roundTime −
			// explodeTime seconds.
			gameObject.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.DelayTime(0.7f),
				GAction.CallFunc(delegate()
				{
					this._ExplodeEffect01();
				}),
				GAction.DelayTime(0.9f),
				GAction.CallFunc(delegate()
				{
					this._ExplodeEffect();
				}),
				GAction.DelayTime(this.explodeFishDieDelayTime),
				GAction.CallFunc(delegate()
				{
					this._CaleExplodeFish();
				}),
				GAction.DelayTime(this.roundTime - this.explodeTime - this.explodeFishDieDelayTime),
				GAction.RemoveSelf()
			}));
			// This calls the override below, which schedules the next round. The final round calls
			// the base version instead.
			this.OnModelEffectFinish();
			Audio.PlayEffect("boss_1508_bonus", false, null);
		}

		private void _ModelEffectFinal()
		{
			this.roundCounter += 1;
			string text = "effect_prefab_hl01";
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", text, true);
			if (gameObject == null)
			{
				Debug.LogWarning("modelGo == null : " + this.fishId);
				return;
			}
			// The final round skips the pre-explosion and explodes after 0.6 s, so its prefab
			// lives 0.6 + roundTime − explodeTime seconds.
			float num = 0.6f;
			gameObject.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.DelayTime(num),
				GAction.CallFunc(delegate()
				{
					this._ExplodeEffect();
				}),
				GAction.DelayTime(this.explodeFishDieDelayTime),
				GAction.CallFunc(delegate()
				{
					this._CaleExplodeFish();
				}),
				GAction.DelayTime(this.roundTime - this.explodeTime - this.explodeFishDieDelayTime),
				GAction.RemoveSelf()
			}));
			base.OnModelEffectFinish();
			Audio.PlayEffect("boss_1508_bonus_last", false, null);
		}

		private void _ExplodeEffect01()
		{

			// The camera zoom plays only if the explosion prefab actually loaded.
			if (Asset.LoadPrefab(base.transform, "effect", this.explodePrefab, true) != null)
			{
				this.CameraEffect01();
			}
		}

		protected override void OnModelEffectFinish()
		{
			float num = this.roundTime;
			// The wait before the next step is roundTime, plus awakeRaiseTime once roundCounter
			// has passed awakeRound − 1.
			if (this.awakeRound - 1L == this.roundCounter)
			{
				num = this.roundTime;
			}
			else if (this.awakeRound - 1L < this.roundCounter)
			{
				num = this.roundTime + this.awakeRaiseTime;
			}
			else
			{
				num = this.roundTime;
			}
			// With round 5, counters 1 to 3 schedule another normal round, counter 4 schedules the
			// final round, and any later counter schedules PlayEndEffect.
			if (this.roundCounter < this.round - 1U)
			{
				base.Invoke("_ModelEffect", num);
			}
			else if (this.roundCounter == this.round - 1U)
			{
				base.Invoke("_ModelEffectFinal", num);
			}
			else
			{
				base.Invoke("PlayEndEffect", num);
			}
			// The awake state is entered right after the round just before awakeRound, and only
			// when awakeRound falls within the round count.
			if (this.roundCounter == this.awakeRound - 1L && this.awakeRound <= this.round)
			{
				this.isAwake = true;
				base.PlayAwakeEffect();
			}
		}

		protected override void CameraEffect()
		{
		    // Root3D jumps to 1.4 on x and y and then returns to unit scale over 2 s.
		    GameObject.Find("Root3D").RunAction(GAction.Sequence(new GAction[]
			{
				GAction.ScaleTo(0f, 1.4f, 1.4f, 1f),
				GAction.ScaleTo(2f, 1f, 1f, 1f),
				GAction.CallFunc(delegate()
				{
				}),
			}));
		}

		private void CameraEffect01()
		{
	  	  // A shorter version of the camera zoom: up to 1.4 in 0.05 s and back to unit scale in
	  	  // 0.6 s.
	  	  GameObject.Find("Root3D").RunAction(GAction.Sequence(new GAction[]
			{
				GAction.ScaleTo(0.05f, 1.4f, 1.4f, 1f),
				GAction.ScaleTo(0.6f, 1f, 1.0f, 1f),
			}));
		}

		private void CameraEffectFinal()
		{

		}

		private float extendRoundTime = 6.25f;
	}
}
