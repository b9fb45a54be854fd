/*
 * Plays the reward sequence of a boss caught with kind 3. Other kinds destroy the effect. The
 * catch payload is parsed first, so the coin gain and the laser item are known before any effect
 * starts. A single timed sequence then plays the die clip, two small fire bursts and one big
 * burst, each with fake coins. The big burst destroys the fish and the mask and then drops the
 * laser item. The local seat's player also gets a big-win panel, and this object removes itself 25
 * s after the sequence starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1510 : GameEffectBossBase
	{
		public Animator animator;

		public AnimationClip waitClip;

		/// <summary>
		/// laserId and laserCount are defaults used when the payload has no item in the 3106 to
		/// 3109 range.
		/// </summary>
		private int laserId = 3106;

		private int laserCount = 1;

		private FishView1510 fishView1510;

		private GameObject fireEffectBone;

		private GameObject maskGo;

		/// <summary>
		/// Event ids are registered only for the local seat, so laserEvtId and evtId stay at their
		/// defaults on other clients.
		/// </summary>
		private int laserEvtId;

		private void Start()
		{
			this.Init();
		}

		protected override void OnEventCatchBoss(params object[] arr)
		{
			int num = (int)arr[3];
			if (num != this.fishId)
			{
				return;
			}
			int num2 = (int)arr[0];
			this.seatId = (int)arr[1];
			this.catchWeaponId = (int)arr[5];
			// The box id is read only when the payload has more than 11 entries. Otherwise boxId
			// keeps its previous value.
			if (arr.Length > 11)
			{
				this.boxId = (int)arr[11];
			}
			// Items are parsed before the kind check, so a catch that destroys the effect still
			// parses its items and registers its property events.
			this.GetItemInfo(arr);
			if (num == this.fishId)
			{
				if (num2 == 3)
				{
					Audio.PlayEffect("boss_" + this.fishView.fishResId + "_shout", true, base.gameObject);
					this.InitEffect();
					EventCenter.Trigger("special_game_music_end", new object[]
					{
						this.bgMusic,
						""
					});
					EventCenter.Trigger("special_game_music_begin", new object[]
					{
						this.fightMusic
					});
				}
				else
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
		}

		private void InitEffect()
		{
			// The cast throws if the fish is not a FishView1510, and every later step uses the
			// bone and animator read here.
			this.fishView1510 = (FishView1510)GameView.inst.GetFishByFishId(this.fishId);
			this.fireEffectBone = this.fishView1510.fireEffectBone;
			this.animator = this.fishView1510.animatorBone;
			this.PlayDieClip();
			this.maskGo = Asset.LoadPrefab(base.transform, "effect", "boss_mask", true);
			// The fish is parented under this object, so RemoveSelf at the end of the sequence
			// takes it along if it still exists.
			this.fishView.transform.SetParent(base.transform);
			// The cumulative times are: hurt effect at 1 s, small bursts at 3 s and 7.5 s, big
			// burst at 12 s, big-win panel at 20 s for the local seat only, and removal at 25 s.
			base.gameObject.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.DelayTime(1f),
				GAction.CallFunc(delegate()
				{
					this.fishView1510.hurtEffectGo.SetActive(true);
				}),
				GAction.DelayTime(2f),
				GAction.CallFunc(delegate()
				{
					this.PlaySmallEffect();
				}),
				GAction.DelayTime(4.5f),
				GAction.CallFunc(delegate()
				{
					this.PlaySmallEffect();
				}),
				GAction.DelayTime(4.5f),
				GAction.CallFunc(delegate()
				{
					this.PlayBigEffect();
				}),
				GAction.DelayTime(8f),
				GAction.CallFunc(delegate()
				{
					if (this.seatId == Game.seatId)
					{
						this.PlayBigwinEffect();
					}
				}),
				GAction.DelayTime(5f),
				GAction.RemoveSelf()
			}));
		}

		private void PlayDieClip()
		{
			this.animator.CrossFade("die", 0.2f);
			this.animator.speed = 1f;
		}

		private void PlaySmallEffect()
		{
			Asset.LoadPrefab(base.transform, "effect", "1510_lw_fire00", true);
			this.animator.CrossFade("shout", 0.2f);
			this.CalcCoinEffect(1.7f);
			// Turning the bone off and then on again activates it anew each time, even though it
			// stays active between bursts.
			this.fireEffectBone.SetActive(false);
			this.fireEffectBone.SetActive(true);
			this.RemoveShoutEffect();
			Audio.PlayEffect("boss_1510_bonus_1", false, null);
		}

		private void PlayBigEffect()
		{
			this.CalcCoinEffect(2.5f);
			this.animator.CrossFade("shout", 0.2f);
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", "1510_lw_fire", true);
			this.fireEffectBone.SetActive(false);
			this.fireEffectBone.SetActive(true);
			// Two seconds after the big burst the fish view and the mask are destroyed. Two
			// seconds later the laser drops and boss_end is raised.
			gameObject.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.DelayTime(2f),
				GAction.CallFunc(delegate()
				{
					UnityEngine.Object.Destroy(this.fishView1510.gameObject);
					UnityEngine.Object.Destroy(this.maskGo);
				}),
				GAction.DelayTime(2f),
				GAction.CallFunc(delegate()
				{
					this.PlayLaserDropEffect();
					EventCenter.Trigger("boss_end", new object[]
					{
						this.fishId,
						this.fishResId
					});
				})
			}));
			this.RemoveShoutEffect();
			Audio.PlayEffect("boss_1510_bonus_3", false, null);
		}

		private void PlayBigwinEffect()
		{
			// The big-win panel carries the coin gain, the laser item and both registered event
			// ids, and the settle box is attached to the panel's object.
			GameEffectLaserDrop gameEffectLaserDrop = Asset.LoadPrefab<GameEffectLaserDrop>(base.transform, "effect", "bigwin_laser", true);
			gameEffectLaserDrop.seatId = this.seatId;
			gameEffectLaserDrop.gain = this.gain;
			gameEffectLaserDrop.itemId = this.laserId;
			gameEffectLaserDrop.itemCount = this.laserCount;
			gameEffectLaserDrop.goldEvtId = this.evtId;
			gameEffectLaserDrop.laserEvtId = this.laserEvtId;
			Audio.PlayEffect("boss_1510_reward_wheel", false, null);
			this.BGMusicEnd();
			GameEffectSettleBox.Create(gameEffectLaserDrop.gameObject, this.boxId, this.evtId);
		}

		private void PlayLaserDropEffect()
		{
			GameEffectDropLaser gameEffectDropLaser = Asset.LoadPrefab<GameEffectDropLaser>(base.transform, "effect", "drop_laser", true);
			gameEffectDropLaser.Play(this.seatId, this.laserId, this.laserCount, Vector2.zero, false);
			if (this.seatId == Game.seatId)
			{
				GameEffectSettleBox.Create(gameEffectDropLaser.gameObject, this.boxId, this.evtId);
				Audio.PlayEffect("drop_crystal", false, null);
			}
		}

		private void CalcCoinEffect(float delayTime)
		{
			base.gameObject.RunAction(GAction.Sequence(new GAction[]
			{
				GAction.DelayTime(delayTime),
				GAction.CallFunc(delegate()
				{
					Debug.Log("seatId:" + this.seatId + "    Game.seatId:" + Game.seatId);
					// The coin fly-out starts delayTime after the call, so each burst's coins
					// trail its fire effect.
					GameEffectFakeCoin.Inst().PlayAveragePos(this.seatId, 5, 3, 100f, true, true);
				})
			}));
		}

		private void RemoveShoutEffect()
		{
			// The roar effect is looked up by name under the EffectRoot-tagged object and
			// destroyed if it is present.
			Transform transform = GameObject.FindGameObjectWithTag("EffectRoot").transform.Find("effect_longhou_y");
			if (transform)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}

		private void GetItemInfo(object[] arr)
		{
			List<MsgCommonItem> list = (List<MsgCommonItem>)arr[4];
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				MsgCommonItem msgCommonItem = list[i];
				int itemId = msgCommonItem.itemId;
				if (itemId != 1)
				{
					// The last item in the 3106 to 3109 range wins. For example, items {1, 500}
					// and {3107, 2} give gain 500, laserId 3107 and laserCount 2. Other item ids
					// are ignored.
					if (itemId >= 3106 && itemId <= 3109)
					{
						this.laserCount = (int)msgCommonItem.itemCount;
						this.laserId = msgCommonItem.itemId;
						if (this.seatId == Game.seatId)
						{
							this.laserEvtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(50f, this.laserCount, this.laserId);
						}
					}
				}
				else
				{
					this.gain = msgCommonItem.itemCount;
					if (this.seatId == Game.seatId)
					{
						// Gain is narrowed through uint to int for the registration. The coin
						// event uses 30 and 101 where the laser event uses 50 and the laser id.
						this.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30f, (int)((uint)this.gain), 101);
					}
				}
			}
		}
	}
}
