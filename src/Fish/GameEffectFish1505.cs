/*
 * Runs the effects of one boss fish: a dark mask that follows the fish, a carrier punch on each
 * explosion, and cleanup when the fish dies. Start must run first, because it resolves the fish
 * view that the mask and the background mask both point at. The dark mask fades in when the effect
 * starts, and the background shader keyword is switched on with it. The fish_die handler reverses
 * both, fading the mask out and restoring the background a second later. During rounds, the
 * explode override animates the carrier and the counter, and the final round also removes them.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1505 : GameEffectBossBase
	{
		private FishMask fishMask;

		private FishMask fishMaskBg;

		private GameObject maskGo;

		private FishView1505 fishView;

		private GameObject backGround;

		private void Start()
		{
			base.Init();
			// The `as` cast yields null if the fish is missing or is not a FishView1505, and
			// InitDarkMask dereferences fishView without checking.
			this.fishView = (GameView.inst.GetFishByFishId(this.fishId) as FishView1505);
			this.InitDarkMask();
		}

		protected override void OnEventFishDie(params object[] arr)
		{
			int num = (int)arr[0];
			int num2 = (int)arr[2];
			if (num != this.fishId)
			{
				return;
			}
			this.RemoveDarkMask();
			// Kind 3 keeps this object alive even though its mask was just removed. Any other kind
			// destroys it after one second, which matches the mask fade-out. On the last wave the
			// boss-coming music is ended first.
			if (num2 != 3)
			{
				if (this.isLastWave)
				{
					EventCenter.Trigger("special_game_music_end", new object[]
					{
						"bg_boss_coming"
					});
				}
				UnityEngine.Object.Destroy(base.gameObject, 1f);
			}
		}

		protected override void _ModelEffect()
		{
			base._ModelEffect();
			this.carrierAni.Play("play");
			Audio.PlayEffect("event:/Fish/Boss/Boss_1505_Bonus", false, null);
		}

		protected override void _ExplodeEffect()
		{
			// The explosion prefab and a screen shake play on every round, before the carrier and
			// counter are updated.
			Asset.LoadPrefab(base.transform, "effect", this.explodePrefab, true);
            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.2f);
            if (this.carrierGo != null)
			{
				// The carrier is enlarged by 1.5 on x and y and then brought back to unit scale,
				// giving a punch on each explosion.
				this.carrierGo.RunAction(GAction.Sequence(new GAction[]
				{
					GAction.ScaleBy(0f, 1.5f, 1.5f, 1f),
					GAction.ScaleTo(1f, 1f, 1f, 1f)
				}));
			}
			if (this.carrierAni != null)
			{
				this.carrierAni.Play("explodeClip");
			}
			this._AwakeExplodeEffect();
			// On the final round the carrier waits one second, fades out over one second and
			// removes itself, and the counter disappears over one second. NumberAdd still runs
			// afterwards for this last explosion.
			if (this.roundCounter == this.round)
			{
				this.carrierGo.RunAction(GAction.Sequence(new GAction[]
				{
					GAction.DelayTime(1f),
					GAction.BlendTo(1f, 0f),
					GAction.RemoveSelf()
				}));
				this.counterGo.DisappareEffect(1f);
			}
			this.counterGo.NumberAdd();
		}

		private void InitDarkMask()
		{
			// A loaded mask means initialisation already ran, so a second call loads nothing and
			// leaves the background as it is.
			if (this.maskGo)
			{
				return;
			}
			this.maskGo = Asset.LoadPrefab(base.transform, "effect", "effect_ygdly_mask", true);
			this.fishMask = this.maskGo.GetComponentInChildren<FishMask>();
			this.fishMask.target1 = this.fishView.rootTran;
			this.fishMask.target2 = this.fishView.lightTran;
			this.fishMask.gameObject.SetActive(false);
			// Alpha is set to 0 and the object is hidden, so Show followed by BlendTo fades it in
			// over one second, mirroring the fade-out in RemoveDarkMask.
			this.fishMask.GetComponent<MeshRenderer>().material.SetFloat("_Alpha", 0f);
			this.fishMask.gameObject.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.Show(),
				GAction.BlendTo(1f, 1f)
			}));
			this.InitBackground();
		}

		/// <summary>
		/// Leaves the background untouched unless it is tagged Background, has a MeshRenderer and
		/// its material exposes _BossMaskOn. Otherwise it turns the keyword on and points a
		/// FishMask, reused or added, at the same two fish transforms as the foreground mask.
		/// </summary>
		private void InitBackground()
		{
			this.backGround = GameObject.FindWithTag("Background");
			if (this.backGround == null)
			{
				return;
			}
			MeshRenderer component = this.backGround.GetComponent<MeshRenderer>();
			if (component == null)
			{
				return;
			}
			Material material = component.material;
			if (!material.HasProperty("_BossMaskOn"))
			{
				return;
			}
			material.EnableKeyword("_BOSSMASKON_ON");
			this.fishMaskBg = this.backGround.GetComponent<FishMask>();
			if (this.fishMaskBg == null)
			{
				this.fishMaskBg = this.backGround.AddComponent<FishMask>();
			}
			this.fishMaskBg.target1 = this.fishView.rootTran;
			this.fishMaskBg.target2 = this.fishView.lightTran;
		}

		/// <summary>
		/// Reverses InitBackground under the same three checks, turning the keyword off and
		/// destroying only the FishMask component, not the background object.
		/// </summary>
		private void UnInitBackground()
		{
			if (this.backGround == null)
			{
				return;
			}
			MeshRenderer component = this.backGround.GetComponent<MeshRenderer>();
			if (component == null)
			{
				return;
			}
			Material material = component.material;
			if (!material.HasProperty("_BossMaskOn"))
			{
				return;
			}
			material.DisableKeyword("_BOSSMASKON_ON");
			if (this.fishMaskBg)
			{
				UnityEngine.Object.Destroy(this.fishMaskBg);
			}
		}

		private void RemoveDarkMask()
		{
			if (this.fishMask == null)
			{
				return;
			}
			// Alpha is forced to 1 first, so the fade-out starts from fully visible even if the
			// fade-in had not finished.
			this.fishMask.GetComponent<MeshRenderer>().material.SetFloat("_Alpha", 1f);
			this.fishMask.gameObject.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.BlendTo(1f, 0f)
			}));
			DOVirtual.DelayedCall(1f, this.UnInitBackground);
			// The destroy delay matches the one-second blend; the background is restored by a timer
			// that does not depend on the mask object.
			UnityEngine.Object.Destroy(this.fishMask.gameObject, 1f);
		}
	}
}
