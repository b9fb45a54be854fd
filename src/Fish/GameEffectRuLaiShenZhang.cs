/*
 * Plays a multi-hit attack for one seat, with round as the hit count, and rolls the chip amount on
 * a score panel. Init finds the fish, parents it here, builds the panel and starts InitEffect,
 * which centres the fish and branches by round into the PlayEffect chain. Each step calls the next
 * hit or, at the last one, sends the fire request and ends in EndEffect. Alongside, DealScoreText
 * steps the panel through gains each frame, and _NumberTextRollingEnd starts each next roll until
 * rollingStep reaches round.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class GameEffectRuLaiShenZhang : MonoBehaviour
	{
		private int seatId;
		private int fishId;
		private int relativeSeat;
		private int gain;
		private int evtId;
		private int fishResId;
		private int round;

		public GameObject fishObj;
		private FishView1409 fishView;

		private GameObject titlePanel;
		private GameEffectBossPanelRoundGain RollingNumberGo;
		public Animator fishAnimator;
		public Animator effectAnimator;
		private Vector2 firePos;
		protected GameObject awakeMaskGo;
		protected GameObject saoguang;
		protected GameObject handPrefab;
		private bool isRobot;
		private bool isRolling;
		private TextMesh gainText;
		private GameObject gainTextMask;
		/// <summary>
		/// Seconds spent in the current roll; reset to 0 when the roll finishes.
		/// </summary>
		private float timer;
		/// <summary>
		/// Divisor for the interpolation fraction, so a roll shorter than 3 seconds stops partway
		/// and then jumps to its target.
		/// </summary>
		private float rollingTimer = 3;
		/// <summary>
		/// Rounding unit for rolling values: 10 raised to (digits of gain - 4), or 1 when gain has
		/// four digits or fewer.
		/// </summary>
		private int tailLenth;
		/// <summary>
		/// Starts at 0 and is raised before each roll, so the first roll uses index 1 and
		/// interpolates from gains[0].
		/// </summary>
		private int rollingStep;
		/// <summary>
		/// Running targets per roll: entry i is (gain / round) * i in integer division, and entry
		/// round is then set to gain exactly. Example: gain 10000 and round 3 give 3333, 6666,
		/// 10000.
		/// </summary>
		private int[] gains = new int[6];
		private float[] textScaleTime = new float[6];
		/// <summary>
		/// Seconds each roll lasts before snapping to its target, indexed by rollingStep; the entry
		/// at round is set to 3.
		/// </summary>
		private float[] textRollingTime = new float[6];
		private void OnEnable()
		{
			EventCenter.Listen("rulaishenzhang_burst", OnEventRuLaiShenZhangFire);
			EventCenter.Listen("player_leave", OnEventPlayerLeave);
		}

		private void OnDisable()
		{
			EventCenter.Ignore("rulaishenzhang_burst", OnEventRuLaiShenZhangFire);
			EventCenter.Ignore("player_leave", OnEventPlayerLeave);
		}

		/// <summary>
		/// Stores the seat data and returns early, with nothing started, when the fish id has no
		/// view. InitGainNumber runs only after gain, round and the panel exist, and the fish is
		/// reparented with its world position kept.
		/// </summary>
		public void Init(int seatId, int fishId, int rounds, int chip, int evtId)
		{
			this.seatId = seatId;
			this.fishId = fishId;
			this.evtId = evtId;
			this.gain = chip;
			this.isRobot = RobotModel.isMyRobot(seatId);
			this.relativeSeat = Position.GetRelativeSeat(seatId);
			this.firePos = Position.GetFirePositionUI(relativeSeat);
			this.firePos.y += relativeSeat > 2 ? -200 : 200;
			this.round = rounds;

			fishView = (FishView1409)GameView.inst.GetFishByFishId(fishId);
			if (fishView == null)
			{
				return;
			}
			this.fishObj = fishView.gameObject;
			this.fishResId = fishView.fishResId;
			if (fishObj == null)
			{
				return;
			}
			InitEffect();
			InitTitlePanel();

			fishAnimator = fishView.animatorBone;
			fishObj.transform.SetParent(transform, true);
			fishView.animatorBone.enabled = true;

			InitGainNumber();
			Audio.PlayEffect("boss_1409_attack_normal");
		}
		//注意：数值数组和时间数组的数量必须与回合数量一样，不然报错
		private void InitGainNumber()
		{
			// Example: gain 12345 has 5 digits, so tailLenth is 10 and rolling values are shown
			// rounded down to tens.
			var length = gain.ToString().Length;
			if (length > 4)
			{
				tailLenth = (int)Mathf.Pow(10, (length - 4));
			}
			else
			{
				tailLenth = 1;
			}
			gains[0] = 0;
			for (int i = 1; i < 6; i++)
			{
				gains[i] = gain / round * i;
			}
			// Sets the last target to gain itself, so the integer division cannot leave the final
			// total short.
			gains[round] = gain;
			for (int i = 0; i < 6; i++)
			{
				textScaleTime[i] = 0.5f;
			}
			// The final step gets a 1.5 second pop and, below, a 3 second roll; every other step
			// pops for 0.5 seconds.
			textScaleTime[round] = 1.5f;
			textRollingTime[0] = 0.6f;
			textRollingTime[1] = 0.6f;
			textRollingTime[2] = 1.56f;
			textRollingTime[3] = 1.36f;
			textRollingTime[4] = 1.5f;
			textRollingTime[5] = 3f;
			textRollingTime[round] = 3f;
		}

		/// <summary>
		/// Scales the fish to 140 in 0.1 s, eases it to the UI origin over 2 s, turns on saoguang
		/// and its animations and waits 2.8 s. Round 2 then takes PlayEffect0102End, and any other
		/// round goes through PlayEffect0102.
		/// </summary>
		private void InitEffect()
		{
			fishObj.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					return;
				}),
				GAction.ScaleTo(0.1f, 140, 140, 140),
				GAction.Spawn(
					GAction.MoveTo(2f, Vector2.zero).Ease(EaseType.CubicOut)
				),
				GAction.CallFunc(() =>
				{
					fishView.saoguang.SetActive(true);
					fishView.animatorBone.CrossFade("fankai", 0.3f);
					fishView.animatorBone.Play("1409_suofang", 1);
					return;
				}),
				GAction.DelayTime(2.8f),
				GAction.CallFunc(() =>
				{
					if (round == 2)
					{
						PlayEffect0102End();
					}
					else
					{
						PlayEffect0102();
					}
					return;
				})
				));

		}

		/// <summary>
		/// arr[0] maps fish id to gold, arr[1] is the seat and arr[3] the weapon id, and events for
		/// other seats are ignored. Each listed fish raises an explode event and is killed.
		/// </summary>
		private void OnEventRuLaiShenZhangFire(params object[] arr)
		{
			int seatId = (int)arr[1];
			if (seatId != this.seatId)
			{
				return;
			}
			Dictionary<int, long> dic = (Dictionary<int, long>)arr[0];
			int weaponId = (int)arr[3];

			foreach (KeyValuePair<int, long> kvp in dic)
			{
				int fId = kvp.Key;
				long gold = kvp.Value;
				if (this.round == 5)
				{
					var pos = GameView.inst.GetFishPosUI(fId);
					// In round 5 each kill waits in proportion to its distance from the origin, 2
					// s per 568 units, so a fish 284 units away dies after 1 s.
					var duration = (2f / 568f) * Vector2.Distance(pos, Vector2.zero);
					gameObject.RunAction(GAction.Sequence(GAction.DelayTime(duration), GAction.CallFunc(() =>
					{
						EventCenter.Trigger("inner_skill_explode_fish", (int)InnerSkillScope.Dragon193, seatId, 0, fId, gold, 1.6f, weaponId, false, fishId);
						GameView.inst.FishDie(fId, (int)FishDeadType.Dragon193, seatId);
					})));
					
				}
				else
				{
					EventCenter.Trigger("inner_skill_explode_fish", (int)InnerSkillScope.Dragon193, seatId, 0, fId, gold, 1.6f, weaponId, false, this.fishId);
					GameView.inst.FishDie(fId, (int)FishDeadType.Dragon193, seatId);
				}
			}
		}

		/// <summary>
		/// Loads the hand model, destroys the centred fish and spawns coin bursts at 0.3 s and 1.4
		/// s. It starts the charge at 2.36 s, and at 3.46 s it goes to PlayEffect03End when round
		/// is at most 3, otherwise to PlayEffect03.
		/// </summary>
		private void PlayEffect0102()
		{
			gameObject.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					handPrefab = Asset.LoadPrefab(transform, "effect", "rlsz_new_moxingdh");
					// effectAnimator is set here or in PlayEffect0102End, and every later step
					// reuses it.
					effectAnimator = handPrefab.GetComponentInChildren<Animator>();
					Asset.LoadPrefab(transform, "effect", "rlsz_new_12");
					effectAnimator.Play("12xiaoshi");
					Destroy(fishObj);
					return;
				}),
				GAction.DelayTime(0.3f),
				GAction.CallFunc(() =>
				{
					GameEffectFakeCoin.Inst().PlayFishPos(seatId, 5f, 2.5f, false, true);
					return;
				}),
				GAction.DelayTime(1.1f),
				GAction.CallFunc(() =>
				{
					GameEffectFakeCoin.Inst().PlayFishPos(seatId, 8f, 2.5f, false, true);
					return;
				}),
				GAction.DelayTime(0.96f),
			GAction.CallFunc(() =>
			 {
				 effectAnimator.Play("rlsz_xuli");
				 Asset.LoadPrefab(transform, "effect", "rlsz_new_xuli");
				 Audio.PlayEffect("boss_1409_attack_sp");
				 return;
			 }),
						GAction.DelayTime(1.1f),
		GAction.CallFunc(() =>
		 {
			 if (this.round <= 3)
			 {
				 PlayEffect03End();
			 }
			 else
			 {
				 PlayEffect03();
			 }
			 return;
		 })));
			// A separate sequence starts the first score roll and shows the panel mask 0.7 s in,
			// apart from the hit timeline.
			gameObject.RunAction(GAction.Sequence(
					GAction.DelayTime(0.7f),
					GAction.CallFunc(() =>
					{
						StartNumberRolling();
						if (gainTextMask != null)
						{
							gainTextMask.SetActive(true);
						}
						return;
					})
				));
		}

		/// <summary>
		/// Used only when round is 2: one coin burst at 0.3 s, the fire request at 1.4 s and
		/// EndEffect at 3.4 s.
		/// </summary>
		private void PlayEffect0102End()
		{
			gameObject.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					handPrefab = Asset.LoadPrefab(transform, "effect", "rlsz_new_moxingdh");
					effectAnimator = handPrefab.GetComponentInChildren<Animator>();
					Asset.LoadPrefab(transform, "effect", "rlsz_new_12");
					effectAnimator.Play("12buxiaoshi");
					Destroy(fishObj);
					return;
				}),
				GAction.DelayTime(0.3f),
				GAction.CallFunc(() =>
				{
					GameEffectFakeCoin.Inst().PlayFishPos(seatId, 8f, 2.5f, false, true);
					return;
				}),
				GAction.DelayTime(1.1f),
				GAction.CallFunc(() =>
				{
					_SendRuLaiShenZhangFire();
					return;
				}),
				GAction.DelayTime(2f),
				GAction.CallFunc(() =>
				{
					EndEffect();
					return;
				})));
			gameObject.RunAction(GAction.Sequence(
					GAction.DelayTime(0.7f),
					GAction.CallFunc(() =>
					{
						StartNumberRolling();
						if (gainTextMask != null)
						{
							gainTextMask.SetActive(true);
						}
						return;
					})
				));
		}
		/// <summary>
		/// Third hit when more follow: the hit effect and coins come at once, the charge at 0.76 s,
		/// and at 1.86 s PlayEffect04End for round 4 or PlayEffect04 otherwise.
		/// </summary>
		private void PlayEffect03()
		{
			gameObject.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					effectAnimator.Play("345buxiaoshi");
					Asset.LoadPrefab(transform, "effect", "rlsz_new_3hit");
					GameEffectFakeCoin.Inst().PlayFishPos(seatId, 10f, 2f, false, true);
					return;
				}),
				GAction.DelayTime(0.1f),
				GAction.CallFunc(() =>
				{
					return;
				}),
				GAction.DelayTime(0.66f),
				GAction.CallFunc(() =>
				{
					effectAnimator.Play("rlsz_xuli");
					Asset.LoadPrefab(transform, "effect", "rlsz_new_xuli");
					Audio.PlayEffect("boss_1409_attack_sp");
					return;
				}),
				GAction.DelayTime(1.1f),
				GAction.CallFunc(() =>
				{
					if (this.round == 4)
					{
						PlayEffect04End();
					}
					else
					{
						PlayEffect04();
					}
					return;
				})
			));
		}
		/// <summary>
		/// Last hit when round is 3 or lower: the fire request at 0.1 s and EndEffect 2 s later.
		/// </summary>
		private void PlayEffect03End()
		{
			gameObject.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					Asset.LoadPrefab(transform, "effect", "rlsz_new_3hit");
					effectAnimator.Play("345xiaoshi");
					return;
				}),
				GAction.DelayTime(0.1f),
				GAction.CallFunc(() =>
				{
					_SendRuLaiShenZhangFire();
					return;
				}),
				GAction.DelayTime(2f),
				GAction.CallFunc(() =>
				{
					EndEffect();
					return;
				}))
			);
		}
		/// <summary>
		/// Fourth hit for round 5: the charge at 0.9 s, then PlayEffect05 at 2 s.
		/// </summary>
		private void PlayEffect04()
		{
			gameObject.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					effectAnimator.Play("345buxiaoshi");
					Asset.LoadPrefab(transform, "effect", "rlsz_new_45hit");
					Asset.LoadPrefab(transform, "effect", "rlsz_new_4xiaoshouzhang");
					GameEffectFakeCoin.Inst().PlayFishPos(seatId, 10f, 2f, false, true);
					return;
				}),
				GAction.DelayTime(0.1f),
				GAction.CallFunc(() =>
				{
					return;
				}),
				GAction.DelayTime(0.8f),
				GAction.CallFunc(() =>
				{
					effectAnimator.Play("rlsz_xuli");
					Asset.LoadPrefab(transform, "effect", "rlsz_new_xuli");
					Audio.PlayEffect("boss_1409_attack_sp");
					return;
				}),
				GAction.DelayTime(1.1f),
				GAction.CallFunc(() =>
				{
					PlayEffect05();
					return;
				})
			));
		}
		/// <summary>
		/// Last hit when round is 4, with the same 0.1 s and 2 s timing as the other ending steps.
		/// </summary>
		private void PlayEffect04End()
		{
			gameObject.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					Asset.LoadPrefab(transform, "effect", "rlsz_new_45hit");
					Asset.LoadPrefab(transform, "effect", "rlsz_new_4xiaoshouzhang");
					effectAnimator.Play("345xiaoshi");
					return;
				}),
				GAction.DelayTime(0.1f),
				GAction.CallFunc(() =>
				{
					_SendRuLaiShenZhangFire();
					return;
				}),
				GAction.DelayTime(2f),
				GAction.CallFunc(() =>
				{
					EndEffect();
					return;
				}))
			);
		}
		/// <summary>
		/// Fifth and last hit, reached only from PlayEffect04; it uses another palm prefab and ends
		/// like the other ending steps.
		/// </summary>
		private void PlayEffect05()
		{
			gameObject.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					Asset.LoadPrefab(transform, "effect", "rlsz_new_45hit");
					Asset.LoadPrefab(transform, "effect", "rlsz_new_10xiaoshouzhang");
					effectAnimator.Play("345xiaoshi");
					return;
				}),
				GAction.DelayTime(0.1f),
				GAction.CallFunc(() =>
				{
					_SendRuLaiShenZhangFire();
					return;
				}),
				GAction.DelayTime(2f),
				GAction.CallFunc(() =>
				{
					EndEffect();
					return;
				}))
			);
		}
		/// <summary>
		/// 启动数字滚动
		/// </summary>
		private void StartNumberRolling()
		{
			// Marks a roll active for DealScoreText and advances rollingStep. The hit timeline
			// calls it once, and _NumberTextRollingEnd calls it for each later step.
			this.isRolling = true;
			rollingStep++;
		}

		/// <summary>
		/// Shows the score text. Nine seconds later, only for the local seat, it raises the
		/// property and boss_end events, and then the object removes itself.
		/// </summary>
		private void EndEffect()
		{
			gainText.gameObject.SetActive(true);
			gameObject.RunAction(GAction.Sequence(
					GAction.DelayTime(9f),
					GAction.CallFunc(() =>
					{
						if (seatId == Game.seatId)
						{
							EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
							EventCenter.Trigger("boss_end", fishId, fishResId);
						}
					}),
				   GAction.RemoveSelf()
				));
		}
		/// <summary>
		/// 发送如来神掌技能消息
		/// </summary>
		private void _SendRuLaiShenZhangFire()
		{
			// Only the local seat or one of its robots sends the request; other seats return here.
			if (this.seatId != Game.seatId && !RobotModel.isMyRobot(this.seatId))
			{
				return;
			}

			NetSender.RuLaiShenZhangFire(GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10, 1), seatId);
		}

		private void OnEventPlayerLeave(params object[] arr)
		{
			int seatId = (int)arr[1];
		}

		/// <summary>
		/// 初始化title面板
		/// </summary>
		private void InitTitlePanel()
		{
			// Returns early when no panel loads, leaving gainText and gainTextMask unset.
			titlePanel = Asset.LoadPrefab(transform, "effect", "panel_" + this.fishResId);

			if (this.titlePanel == null)
			{
				return;
			}
			titlePanel.transform.localPosition = Position.GetBossScorePanelPositionUI();

			Transform[] ts = titlePanel.GetComponentsInChildren<Transform>();
			for (int i = 0; i < ts.Length; i++)
			{
				ts[i].gameObject.layer = LayerMask.NameToLayer("UI");
			}

			// The panel is hidden, then shown again and blended from 0 to 1 over 1 s.
			this.titlePanel.SetActive(false);

			titlePanel.RunAction(GAction.Sequence(
				GAction.BlendTo(0f, 0f),
				GAction.Show(),
				GAction.BlendTo(1f, 1f)
				));
			titlePanel.transform.SetAsFirstSibling();

			gainText = titlePanel.GetComponentInChildren<TextMesh>(true);
			gainTextMask = titlePanel.transform.Find("mask").gameObject;
			if (gainTextMask == null)
			{
				return;
			}
			gainTextMask.SetActive(false);
		}

		/// <summary>
		/// 面板回收
		/// </summary>
		protected void _PanelRecovery()
		{
			// Waits 1 s, then eases the panel over 2 s to 180 units above or below the seat
			// position, moved 300 units along negative z.
			var relativeSeat = Position.GetRelativeSeat(seatId);
			Vector3 firePos = Position.GetSeatPositionUI(relativeSeat);
			firePos.y += relativeSeat > 2 ? -180 : 180;
			firePos.z += -300f;
			titlePanel.RunAction(GAction.Sequence(
				GAction.DelayTime(1f),
				GAction.MoveTo(2f, firePos).Ease(EaseType.CubicOut)
				));
		}

		private void Update()
		{
			DealScoreText();
		}
		/// <summary>
		/// 回调
		/// </summary>
		public void _NumberTextRollingEnd()
		{
			// While rollingStep is below round, this pops the text to 1.5x, scales it by 0.66 over
			// textScaleTime and starts the next roll. At the last step it pops to 2x, scales it
			// back and returns the panel after 1.5 s.
			if (rollingStep < round)
			{

				gainText.gameObject.RunAction(GAction.Sequence(
					GAction.ScaleBy(0f, 1.5f, 1.5f, 1f),
					GAction.ScaleBy(textScaleTime[rollingStep], 0.66f, 0.66f, 1f),
					GAction.CallFunc(() =>
					{
						StartNumberRolling();
					})
				));
			}
			else
			{
				gainText.gameObject.RunAction(GAction.Sequence(
					GAction.ScaleBy(0f, 2f, 2f, 1f),
					 GAction.ScaleBy(textScaleTime[rollingStep], 0.5f, 0.5f, 1f),
					GAction.DelayTime(1.5f),
					GAction.CallFunc(() =>
					{
						_PanelRecovery();
					}
				 )));

			}
		}

		/// <summary>
		/// 每帧执行该逻辑，处理数值跳动
		/// </summary>
		private void DealScoreText()
		{
			// During a roll, each frame adds frame time, interpolates from the previous target to
			// the current one by timer / 3 and truncates the result to a multiple of tailLenth.
			// Once timer reaches textRollingTime, the exact target is shown and the roll ends.
			// Example: gain 12345, round 3, step 1 gives 411.5 at timer 0.3, shown as 410, and it
			// snaps to 4115 at 0.6 s.
			if (!isRolling)
				return;
			if (timer >= textRollingTime[rollingStep])
			{
				gainText.text = Utils.GetGainNumberString(gains[rollingStep]);
				isRolling = false;
				timer = 0;
				//执行结束回调方法
				_NumberTextRollingEnd();
				return;
			}
			else
			{
				timer += Time.deltaTime;
				float t = timer / rollingTimer;
				int nowText = ((int)Mathf.Lerp(gains[rollingStep - 1], gains[rollingStep], t) / tailLenth) * tailLenth;
				gainText.text = Utils.GetGainNumberString(nowText);
			}
		}
		/// <summary>
		/// 播放动画
		/// </summary>
		protected void DisPlayAwakeEffect()
		{
			// Plays the disappear clip on awakeMaskGo and destroys it after 1 s; it does nothing
			// when no mask is set.
			if (awakeMaskGo == null)
			{
				return;
			}
			awakeMaskGo.GetComponent<Animation>().Play("boss_awake_mask_disappare");
			Destroy(awakeMaskGo, 1f);
		}
	}
}
