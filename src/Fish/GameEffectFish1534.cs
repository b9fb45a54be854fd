/*
 * Plays the capture of a gold-god boss that takes over the caught fish view and counts the gain up
 * on a text. A catch event of type 3 stores the gain, and InitEffect reparents the fish view and
 * branches on its value. At or above maxValue, SpecialDie shows a panel whose number rolls for
 * specialRollingTime; otherwise TurntableEffect shows a turntable whose number rolls at once.
 * Update drives the rolling through shared fields (gainText, isRolling, timer, rollingTimer,
 * tailLenth). Boss events named "goldgod_sprinkle" make the panel pulse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class GameEffectFish1534 : GameEffectBossBase
	{
		public Animator animator;

		private FishViewGoldGod fishViewGoldGod;

		private bool isRolling;

		private Text gainText;

		/// <summary>
		/// The turntable path rolls for this default of 3s; SpecialDie replaces it with
		/// specialRollingTime.
		/// </summary>
		private float rollingTimer = 3f;

		private float timer;

		/// <summary>
		/// This step size rounds the number off while it rolls; see DealScoreText.
		/// </summary>
		private int tailLenth;

		private GameObject panelGo;

		private int panelScaleCounter;

		public float specialEffectTime = 16f;

		public float specialRollingTime = 5f;

		protected override void OnEventCatchBoss(params object[] arr)
		{
			if ((int)arr[3] != fishId)
			{
				return;
			}
			int num = (int)arr[0];
			seatId = (int)arr[1];
			catchWeaponId = (int)arr[5];
			if (arr.Length > 11)
			{
				boxId = (int)arr[11];
			}
			if (num == 3)
			{
				gain = long.Parse(arr[7].ToString());
				if (seatId == Game.seatId)
				{
					evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30f, gain);
				}
				Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", isLoop: true, base.gameObject);
				InitEffect();
			}
			else
			{
				Object.Destroy(base.gameObject);
			}
			// Drops are handled even when the effect was just destroyed, because Unity destroys
			// objects only at the end of the frame.
			if ((List<MsgCommonItem>)arr[4] != null)
			{
				for (int i = 0; i < ((List<MsgCommonItem>)arr[4]).Count; i++)
				{
					MsgCommonItem msgCommonItem = ((List<MsgCommonItem>)arr[4])[i];
					int[] array = dropItemId.ToArray();
					foreach (int num2 in array)
					{
						if (msgCommonItem.itemId == num2)
						{
							dropList.Add(msgCommonItem.itemId);
						}
					}
				}
				ItemDrop();
			}
		}

		protected override void ItemDropSingle(int _id, int itemKindNum, int index)
		{
			Vector2 batteryPositionUI = Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId));
			if (!(fishViewGoldGod == null))
			{
				Vector2 fishPos = fishViewGoldGod.transform.localPosition;
				// The flight takes one second per 300 units, so 600 units away gives 2s; before
				// it, the icon grows in over 0.6s and stays for 1.75s.
				float duration = Vector2.Distance(fishPos, batteryPositionUI) / 300f;
				GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", "drop_cannon");
				gameObject.transform.localPosition = fishPos;
				gameObject.transform.localScale = Vector3.zero;
				gameObject.RunAction(GAction.Sequence(GAction.ScaleTo(0.5f, 1.2f, 1.2f, 1f), GAction.ScaleTo(0.1f, 1f, 1f, 1f), GAction.DelayTime(1.75f), GAction.Spawn(GAction.MoveTo(duration, batteryPositionUI).Ease(EaseType.CubicOut), GAction.ScaleTo(duration, 0.3f, 0.3f, 1f).Ease(EaseType.CubicOut)), GAction.RemoveSelf()));
				string itemIcon = Config.GetItemIcon(_id);
				gameObject.GetComponentInChildren<Image>().sprite = Asset.LoadSprite("atlas_icon", itemIcon);
				PlayDropIdloAudio(_id);
			}
		}

		private void InitEffect()
		{
			fishViewGoldGod = (FishViewGoldGod)GameView.inst.GetFishByFishId(fishId);
			fishViewGoldGod.transform.SetParent(base.transform, worldPositionStays: true);
			animator = fishViewGoldGod.animatorBone;
			GameEffect.inst.GoldBigExplode(fishViewGoldGod);
			BossShake();
			animator.speed = 1f;
			// Special path: SpecialDie at 3s, big win at 3 + specialEffectTime (19s by default),
			// share check 6s later. Turntable path: 2.5s, 12.5s and 18.5s.
			if (fishViewGoldGod.value >= (long)fishViewGoldGod.maxValue)
			{
				base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(3f), GAction.CallFunc(delegate
				{
					SpecialDie();
				}), GAction.DelayTime(specialEffectTime), GAction.CallFunc(delegate
				{
					if (seatId == Game.seatId)
					{
						GameEffect.inst.BigWin(gain, evtId, boxId);
					}
				}), GAction.DelayTime(6f), GAction.CallFunc(delegate
				{
					// The share info is sent only for the local seat and only when the fish value
					// reaches ShareMgr's threshold.
					if (fishViewGoldGod.value >= ShareMgr.inst.miniCaiShen && seatId == Game.seatId)
					{
						ShareMgr.inst.gainChip = gain;
						ShareMgr.inst.bossId = 1534;
						NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[2], 1534);
					}
				}), GAction.RemoveSelf()));
			}
			else
			{
				base.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2.5f), GAction.CallFunc(delegate
				{
					TurntableEffect();
				}), GAction.DelayTime(10f), GAction.CallFunc(delegate
				{
					if (seatId == Game.seatId)
					{
						GameEffect.inst.BigWin(gain, evtId, boxId);
					}
				}), GAction.DelayTime(6f), GAction.CallFunc(delegate
				{
					if (fishViewGoldGod.value >= ShareMgr.inst.miniCaiShen && seatId == Game.seatId)
					{
						ShareMgr.inst.gainChip = gain;
						ShareMgr.inst.bossId = 1534;
						NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[2], 1534);
					}
				}), GAction.RemoveSelf()));
			}
		}

		private void SpecialDie()
		{
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", extendEffectPrefab);
			int relativeSeat = Position.GetRelativeSeat(seatId);
			Vector2 firePositionUI = Position.GetFirePositionUI(relativeSeat);
			// Relative seats above 2 put the effect 190 units below the fire position, the others
			// 150 above.
			if (relativeSeat > 2)
			{
				firePositionUI.y -= 190f;
			}
			else
			{
				firePositionUI.y += 150f;
			}
			gainText = gameObject.GetComponentInChildren<Text>();
			// The panel that pulses in OnEventBOSSEvent is the parent of the first Text in the
			// prefab.
			panelGo = gainText.transform.parent.gameObject;
			panelGo.SetActive(value: false);
			panelGo.RunAction(GAction.Sequence(GAction.DelayTime(3.3f), GAction.Show(), GAction.CallFunc(delegate
			{
				rollingTimer = specialRollingTime;
				isRolling = true;
				int length = gain.ToString().Length;
				if (length > 3)
				{
					// Only the leading three digits change while rolling: a 7-digit gain gets a
					// step of 10^4.
					tailLenth = (int)Mathf.Pow(10f, length - 3);
				}
				else
				{
					tailLenth = 1;
				}
			})));
			// At 12s the effect moves to the fire position and scales by 0.6 over 1.5s, and it is
			// removed 3s later.
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(12f), GAction.Spawn(GAction.MoveTo(1.5f, firePositionUI).Ease(EaseType.CubicOut), GAction.ScaleBy(1.5f, 0.6f, 0.6f, 0.6f).Ease(EaseType.CubicOut)), GAction.DelayTime(3f), GAction.RemoveSelf()));
			Audio.PlayEffect($"boss_{fishResId}_bonus_last");
		}

		private void TurntableEffect()
		{
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", effectPrefab);
			if (gameObject == null)
			{
				return;
			}
			int relativeSeat = Position.GetRelativeSeat(seatId);
			Vector2 firePositionUI = Position.GetFirePositionUI(relativeSeat);
			if (relativeSeat > 2)
			{
				firePositionUI.y -= 190f;
			}
			else
			{
				firePositionUI.y += 110f;
			}
			gameObject.transform.localPosition = firePositionUI;
			gainText = gameObject.GetComponentInChildren<Text>();
			gameObject.GetComponentInChildren<Animator>().Play("skill_stand");
			isRolling = true;
			int length = gain.ToString().Length;
			// Here the step keeps four leading digits: a 7-digit gain gets 10^3.
			if (length > 4)
			{
				tailLenth = (int)Mathf.Pow(10f, length - 4);
			}
			else
			{
				tailLenth = 1;
			}
			Object.Destroy(gameObject, 7f);
			if (seatId == Game.seatId)
			{
				Audio.PlayEffect($"boss_{fishResId}_bonus");
			}
		}

		private void Update()
		{
			DealScoreText();
		}

		public void _NumberTextRollingEnd()
		{
			// The zero-duration ScaleBy doubles the text at once, and the 0.5 factor brings it
			// back to its old scale over 1s.
			gainText.gameObject.RunAction(GAction.Sequence(GAction.ScaleBy(0f, 2f, 2f, 1f), GAction.ScaleBy(1f, 0.5f, 0.5f, 1f)));
		}

		private void DealScoreText()
		{
			if (!isRolling)
			{
				return;
			}
			// Once the timer reaches rollingTimer, the exact gain is shown and rolling stops for
			// good; timer is never reset.
			if (timer >= rollingTimer)
			{
				gainText.text = Utils.GetGainNumberString(gain);
				_NumberTextRollingEnd();
				isRolling = false;
				return;
			}
			timer += Time.deltaTime;
			float t = timer / rollingTimer;
			// The cast applies to the Lerp result before the integer division: gain 1234567 at t =
			// 0.5 gives 617283, then 61 × 10000 = 610000.
			int value = (int)Mathf.Lerp(0f, gain, t) / tailLenth * tailLenth;
			gainText.text = Utils.GetGainNumberString(value);
		}

		protected override void OnEventFishDie(params object[] arr)
		{
			int num = (int)arr[0];
			int num2 = (int)arr[2];
			if (num == fishId && num2 != 3)
			{
				Object.Destroy(base.gameObject);
			}
		}

		protected override void BossShake()
		{
			GameEffect.inst.ScreenShakeCustomize(1.5f, 0.05f);
			// This view rests at scale 100, so each pulse grows it by 10%; 20 pulses of 1/15s last
			// about 1.33s.
			fishView.gameObject.RunAction(GAction.Sequence(GAction.Repeat(GAction.Sequence(GAction.ScaleTo(0.033333335f, 110f, 110f, 110f), GAction.ScaleTo(0.033333335f, 100f, 100f, 100f)), 20u)));
			Audio.PlayEffect("explode");
		}

		protected override void OnEventBOSSEvent(params object[] arr)
		{
			if ((string)arr[0] == "goldgod_sprinkle")
			{
				// The count rises even while the panel does not exist yet, so early events count
				// toward the stronger pulse.
				panelScaleCounter++;
				if (!(panelGo != null))
				{
					return;
				}
				// From the fourth event on, the panel jumps to 2x; earlier events jump to 1.5x,
				// with a shorter return.
				if (panelScaleCounter >= 4)
				{
					panelGo.RunAction(GAction.Sequence(GAction.ScaleTo(0.05f, 2f, 2f, 1f), GAction.ScaleTo(1.5f, 1f, 1f, 1f)));
				}
				else
				{
					panelGo.RunAction(GAction.Sequence(GAction.ScaleTo(0.08f, 1.5f, 1.5f, 1f), GAction.ScaleTo(0.6f, 1f, 1f, 1f)));
				}
			}
		}
	}
}
