/*
 * Handles the catch of a golden-pig fish. It listens for catch_success and fish_die only while
 * enabled. A catch event for this fish records the seat and weapon, and for the local seat it
 * stores the pig box id. Kind 3 keeps the fish view alive under this object for a turntable and
 * slot sequence of five seconds. Any other kind destroys this object at once.
 */
using System;
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1509 : GameEffectBossBase
	{
		private void OnEnable()
		{
			EventCenter.Listen("catch_success", new Action<object[]>(this.OnEventCatchSuccess));
			EventCenter.Listen("fish_die", new Action<object[]>(this.OnEventFishDie));
		}

		private void OnDisable()
		{
			EventCenter.Ignore("catch_success", new Action<object[]>(this.OnEventCatchSuccess));
			EventCenter.Ignore("fish_die", new Action<object[]>(this.OnEventFishDie));
		}

		private void Start()
		{
			this.Init();
		}

		private void Init()
		{
			// The explicit cast throws if the fish exists but is not a FishView1509. Only a
			// missing fish is logged.
			this.fishView = (FishView1509)GameView.inst.GetFishByFishId(this.fishId);
			if (this.fishView == null)
			{
				Debug.LogWarning("fishNode == null:" + this.fishId);
				return;
			}
		}

		private void OnEventCatchSuccess(params object[] arr)
		{
			// The payload carries the fish id at 3, the kind at 0, the seat at 1 and the weapon at
			// 5, with an optional box id at 7.
			int num = (int)arr[3];
			if (num != this.fishId)
			{
				return;
			}
			int num2 = (int)arr[0];
			this.seatId = (int)arr[1];
			this.catchWeaponId = (int)arr[5];
			if (this.seatId == Game.seatId)
			{
				// The box id is written only for the local seat. It falls back to 0 when the
				// payload has no entry at index 7.
				if (arr.Length > 7)
				{
					GoldenPig.inst.goldPigBoxId = (int)arr[7];
				}
				else
				{
					GoldenPig.inst.goldPigBoxId = 0;
				}
			}
			// The fish view is reparented here, so it shares this object's lifetime. The slot
			// event fires at 2 s, and the view removes itself at 5 s, the same moment this object
			// is destroyed.
			if (num2 == 3 && this.fishView)
			{
				EventCenter.Trigger("game_pig_die", new object[]
				{
					num
				});
				this.TurntableEffect();
				this.fishView.gameObject.transform.SetParent(base.transform);
				this.fishView.gameObject.RunAction(GAction.Sequence(new GAction[]
				{
					GAction.DelayTime(2f),
					GAction.CallFunc(delegate()
					{
						EventCenter.Trigger("game_pig_slot", new object[]
						{
							this.seatId
						});
					}),
					GAction.DelayTime(3f),
					GAction.RemoveSelf()
				}));
				UnityEngine.Object.Destroy(base.gameObject, 5f);
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}

		protected override void OnEventFishDie(params object[] arr)
		{
			int num = (int)arr[0];
			int num2 = (int)arr[2];
			if (num != this.fishId)
			{
				return;
			}
		}

		private void TurntableEffect()
		{
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", "gold_goldenpig_turntable", true);
			if (gameObject == null)
			{
				return;
			}
			int relativeSeat = Position.GetRelativeSeat(this.seatId);
			Vector2 firePositionUI = Position.GetFirePositionUI(relativeSeat);
			// Relative seats up to 2 place the turntable 135 units above the fire position, and
			// higher seats place it 135 below. For example, seat 3 gives y − 135.
			int num = (relativeSeat <= 2) ? 1 : -1;
			firePositionUI.y += (float)(num * 135);
			gameObject.transform.localPosition = firePositionUI;
			UnityEngine.Object.Destroy(gameObject, 3f);
		}
	}
}
