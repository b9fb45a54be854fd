/*
 * Spawns and drives the fish game's visual effects: coin and reward flights, per-seat lock and
 * fury markers, freeze overlays, fish death animations, particle bursts and camera shakes on the
 * Root3D object. Most methods load a prefab from the "effect" group under this object's transform,
 * copy positions and values into the prefab's own component, and leave the animation to that
 * component or to a GAction sequence. When a reward goes to the local seat, the method registers a
 * delayed property event with HandlerPlayerProperty and passes its id to GameEffectSettleBox,
 * which ties the box to the balance update. Shared state is the static inst, the goTurntable
 * reference, the per-seat LockGo slots, the freezeGo list and the isCustomizeShake flag, which
 * lets a custom shake block the fixed shakes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
	/// <summary>
	/// With ExecuteInEditMode, Awake and OnDestroy also run in the editor, so inst is set and
	/// cleared outside play mode as well.
	/// </summary>
	[ExecuteInEditMode]
	public class GameEffect : MonoBehaviour
	{
		#region singleton
		/// <summary>
		/// Global access point; it holds whichever instance ran Awake last, and destroying any
		/// instance sets it back to null.
		/// </summary>
		public static GameEffect inst;
		
		private void Awake()
		{
			inst = this;
		}

		private void OnDestroy()
		{
			inst = null;
		}
		#endregion
		
		public GameObject goTurntable;					// 转盘特效。


		/// <summary>
		/// 创建一个IUI GameObject，并自动铺满。
		/// </summary>
		public T AddEffect<T>(string name = "") where T : Component
		{
			// The new object gets a RectTransform parented to this transform with anchors spanning
			// 0 to 1, so its size follows the parent's rect; the requested component T is added
			// last and returned.
			GameObject go = new GameObject(name);
			RectTransform rt = go.AddComponent<RectTransform>();
			rt.SetParent(transform);
			rt.localPosition = Vector3.zero;
			rt.localScale = Vector3.one;
			rt.anchorMin = Vector2.zero;
			rt.anchorMax = Vector2.one;
			rt.offsetMin = Vector2.zero;
			rt.offsetMax = Vector2.one;
			return go.AddComponent<T>();
		}

		/// <summary>
		/// 召唤特效。
		/// </summary>
		public void Summon(Vector2 fromPos, Vector3 destPos)
		{
			// 魔法星
			GameObject effect = Asset.LoadPrefab(transform, "effect", "e_zhaohuan_fly");
			// fromPos is a Vector2, so the star's local z becomes 0.
			effect.transform.localPosition = fromPos;
			// The star moves to destPos in 0.3 s, spawns the hit effect as its own child, waits 5
			// s for that animation, then removes itself, which takes the child hit effect with it.
			effect.RunAction(GAction.Sequence(
				GAction.MoveTo(0.3f, destPos),
				GAction.CallFunc(() =>
				{
					Asset.LoadPrefab(effect.transform, "effect", "e_zhaohuan_hit"); // 魔法星爆炸
				}),
				GAction.DelayTime(5.0f), // 等待动画播放....
				GAction.RemoveSelf()
			));
			
			// The sound plays at call time, not when the star lands.
			Audio.PlayEffect("skill_summon");
		}

		/// <summary>
		/// 金币飞。
		/// </summary>
		public void GoldFly(int seatId, int fishResId, Vector2 fishPos, long gold, int weaponId, bool isPropertyChange, bool isRecovery, int boxId)
		{
			// The gold_fly prefab's component does the animation; this method only fills its
			// fields and then calls Init, so every field must be set before the Init call.
			GameEffectGoldFly trans = Asset.LoadPrefab<GameEffectGoldFly>(transform, "effect", "gold_fly");
			trans.ptFrom = fishPos;
			// The target is the fire position of the seat as seen from the local player, which is
			// why the absolute seatId goes through GetRelativeSeat first.
			trans.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
			trans.fishValue = (int)Config.GetFish(fishResId).fishValue;
			trans.fishType = Config.GetFish(fishResId).fishType;
			trans.seatId = seatId;
			trans.gold = gold;
			trans.goldDelayTime = 0f;
			trans.isRecovery = isRecovery;
			// Takes the first entry of the fish's scoreMultiples, so that array must have at least
			// one element.
			trans.basicScoreConfig = Config.GetFish(fishResId).scoreMultiples[0];
			trans.weaponId = weaponId;
			trans.Init();
			// Stays 0 when no property event is registered; that 0 is what the settle box receives
			// for other seats or when isPropertyChange is false.
			var evtId = 0;
			// Only the local player's balance is deferred: the gain is registered to apply after
			// 2.5 s, and the effect keeps the event id.
			if (seatId == Game.seatId && isPropertyChange)
			{
				evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(2.5f, gold);
				trans.evtId = evtId;
			}

			// A settle box is attached only for a positive boxId on the local seat; it is created
			// on the coin effect's object.
			if (boxId > 0 && seatId == Game.seatId)
			{
				GameEffectSettleBox.Create(trans.gameObject, boxId, evtId);
			}

			if (Game.isSingleMode)
			{
				gameObject.RunAction(GAction.Sequence(
					GAction.DelayTime(2.5f),
					GAction.CallFunc(delegate()
					{
					})
				));
			}
		}

		

		/// <summary>
		/// 金币飞 假子弹奖励
		/// </summary>
		public void GoldFlyFake(int seatId, int fishResId, UnityEngine.Vector2 fishPos, bool isRecovery,bool isRoundGain)
		{
			// Same setup as GoldFly but with the gold_fly_fake prefab: no gold amount, no property
			// event and no box; the fish's score is passed instead of a score multiple.
			GameEffectGoldFlyFake trans = Asset.LoadPrefab<GameEffectGoldFlyFake>(transform, "effect", "gold_fly_fake");
			trans.ptFrom = fishPos;
			trans.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
			trans.fishValue = (int)Config.GetFish(fishResId).fishValue;
			trans.fishType = Config.GetFish(fishResId).fishType;
			trans.fishScore = Config.GetFish(fishResId).score;
			trans.seatId = seatId;
			trans.goldDelayTime = 0f;
			trans.isRecovery = isRecovery;
			trans.isRoundGain = isRoundGain;
			trans.Init();
		}
		/// <summary>
		/// 金币飞 假子弹奖励
		/// </summary>
		public void GoldFlyFakeNoNumber(int seatId, int fishResId, UnityEngine.Vector2 fishPos, bool isRecovery,bool isRoundGain)
		{
			// Identical to GoldFlyFake except for the gold_fly_nonumber prefab.
			GameEffectGoldFlyFakeNoNumber trans = Asset.LoadPrefab<GameEffectGoldFlyFakeNoNumber>(transform, "effect", "gold_fly_nonumber");
			trans.ptFrom = fishPos;
			trans.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
			trans.fishValue = (int)Config.GetFish(fishResId).fishValue;
			trans.fishType = Config.GetFish(fishResId).fishType;
			trans.fishScore = Config.GetFish(fishResId).score;
			trans.seatId = seatId;
			trans.goldDelayTime = 0f;
			trans.isRecovery = isRecovery;
			trans.isRoundGain = isRoundGain;
			trans.Init();
		}

		/// <summary>
		/// 700元金币飞
		/// </summary>
		public void GoldPieNodelay(int seatId, Vector2 fishPos, long gold, bool isPropertyChange, bool isRecovery, int boxId)
		{
			// Sets runDelayTime to 0 explicitly, which is the only difference from GoldPie;
			// GoldPie keeps whatever run delay the prefab carries.
			GameEffectGoldPie trans = Asset.LoadPrefab<GameEffectGoldPie>(transform, "effect", "gold_pie");
			trans.ptFrom = fishPos;
			trans.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
			trans.runDelayTime = 0f;
			trans.goldDelayTime = 0f;
			var evtId = 0;
			if (seatId == Game.seatId && isPropertyChange)
			{
				evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(3.0f, gold);
				trans.evtId = evtId;
			}
			if (boxId > 0 && seatId == Game.seatId)
			{
				GameEffectSettleBox.Create(trans.gameObject, boxId, evtId);
			}
		}
		
		/// <summary>
		/// 700元金币飞
		/// </summary>
		public void GoldPie(int seatId, Vector2 fishPos, long gold, bool isPropertyChange, bool isRecovery,int boxId)
		{
			GameEffectGoldPie trans = Asset.LoadPrefab<GameEffectGoldPie>(transform, "effect", "gold_pie");
			trans.ptFrom = fishPos;
			trans.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
			trans.goldDelayTime = 0f;
			var evtId = 0;
			// The balance update is deferred 3 s here, against 2.5 s in GoldFly.
			if (seatId == Game.seatId && isPropertyChange)
			{
				evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(3.0f, gold);
				trans.evtId = evtId;
			}
			if (boxId > 0 && seatId == Game.seatId)
			{
				GameEffectSettleBox.Create(trans.gameObject, boxId, evtId);
			}
		}

		/// <summary>
		/// 金币飞，翻滚数字。
		/// </summary>
		public void GoldScroll(int seatId, Vector2 fishPos, int fishId, int fishResId, long gold, bool isPropertyChange, bool isRecovery,int boxId)
		{
			// The scroll is placed at the seat's fire position, not at the fish.
			GameEffectGoldScroll trans = Asset.LoadPrefab<GameEffectGoldScroll>(transform, "effect", "gold_scroll");
			trans.pt = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
			trans.seatId = seatId;
			trans.gold = gold;
			trans.fishResId = fishResId;

			// Unity's bool conversion is false when goTurntable was never set or its object has
			// been destroyed, so the reorder happens only while a turntable from GoldTurntable
			// still exists; as the first sibling the scroll draws behind it.
			if (goTurntable)
			{
				trans.transform.SetAsFirstSibling();
			}
			var evtId = 0;
			// The event id goes only to the settle box here; the scroll component is not given it.
			if (seatId == Game.seatId && isPropertyChange)
			{
				evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(3.0f, gold);
			}
			if (boxId > 0 && seatId == Game.seatId)
			{
				GameEffectSettleBox.Create(trans.gameObject, boxId,evtId);
			}
		}

		/// <summary>
		/// 金币飞，转盘翻滚数字。
		/// </summary>
		public void GoldTurntable(int seatId, Vector2 fishPos, int fishId, int fishResId, long gold, int weaponId, bool isPropertyChange, bool isRecovery,int boxId)
		{
			GameEffectTurntable trans = Asset.LoadPrefab<GameEffectTurntable>(transform, "effect", "gold_turntable");
			trans.pt = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
			trans.seatId = seatId;
			trans.fishId = fishId;
			trans.fishResId = fishResId;
			trans.gold = gold;
			// The turntable gets the fish's whole scoreMultiples array, not just the first entry
			// as in GoldFly.
			trans.scoresConfig = Config.GetFish(fishResId).scoreMultiples;
			trans.weaponId = weaponId;

			// Remembered so GoldScroll can draw later scrolls beneath this turntable.
			goTurntable = trans.gameObject;
			
			var evtId = 0;

			// Unlike the other reward methods, the settle box here is created whenever the local
			// seat has a property change, even when boxId is 0, and not at all when
			// isPropertyChange is false.
			if (seatId == Game.seatId && isPropertyChange)
			{
				// 转盘等待12秒更新数值
				evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(12.0f, gold);
				trans.evtId = evtId;
				// 绑定特效宝盒事件
				GameEffectSettleBox.Create(trans.gameObject,boxId,evtId);
			}

			// The turntable sound is for the local player only; other seats' turntables play
			// silently.
			if (seatId == Game.seatId)
			{
				Audio.PlayEffect("gold_turntable");
			}
		}

		/// <summary>
		/// 大菠萝转盘,当前播放最大部分金额
		/// </summary>
		/// <param name="seatId"></param>
		/// <param name="fishResId"></param>
		/// <param name="fishPos"></param>
		/// <param name="gold"></param>
		/// <param name="boxId"></param>
		public void FloatScroll(int seatId,int fishId, int fishResId, Vector2 fishPos,long gold,int boxId)
		{
			// Loads gold_float_number; FloatTurntable does the same with gold_float_turntable.
			GameEffectFloatTurntable trans = Asset.LoadPrefab<GameEffectFloatTurntable>(transform, "effect", "gold_float_number");
			trans.ptFrom = fishPos;
			trans.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
			trans.scoresConfig = Config.GetFish(fishResId).scoreMultiples;
			// The lookup result is dereferenced at once, so the fish with fishId must still exist
			// in GameView when this is called.
			var fishView = GameView.inst.GetFishByFishId(fishId);
			trans.fishGo = fishView.gameObject;
			trans.fishId = fishId;
			trans.seatId = seatId;
			trans.gold = gold;

			// For the local seat the gold is deferred 15 s and the settle box is always created,
			// whatever boxId is; the warning log records both ids.
			if (seatId == Game.seatId)
			{
				var evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(15.0f, gold);
				Debug.LogWarningFormat("FloatScroll boxId={0} evtId={1}",boxId,evtId);
				GameEffectSettleBox.Create(trans.gameObject, boxId,evtId);
			}
		}

		/// <summary>
		/// 大菠萝转盘,当前播放最大部分金额
		/// </summary>
		/// <param name="seatId"></param>
		/// <param name="fishResId"></param>
		/// <param name="fishPos"></param>
		/// <param name="gold"></param>
		/// <param name="boxId"></param>
		public void FloatTurntable(int seatId,int fishId, int fishResId, Vector2 fishPos, long gold, int boxId)
		{
			// Same as FloatScroll except for the prefab.
			GameEffectFloatTurntable trans = Asset.LoadPrefab<GameEffectFloatTurntable>(transform, "effect", "gold_float_turntable");
			trans.ptFrom = fishPos;
			trans.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
			trans.scoresConfig = Config.GetFish(fishResId).scoreMultiples;
			var fishView = GameView.inst.GetFishByFishId(fishId);
			trans.fishGo = fishView.gameObject;
			trans.fishId = fishId;
			trans.seatId = seatId;
			trans.gold = gold;

			if (seatId == Game.seatId)
			{
				var evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(15f, gold);
				Debug.LogWarningFormat("FloatTurntable boxId={0} evtId={1}",boxId,evtId);
				GameEffectSettleBox.Create(trans.gameObject, boxId,evtId);
			}
		}

		/// <summary>
		/// Bigwin。
		/// </summary>
		public void BigWin(long gain, int evtId, int boxId = 0)
		{
			// Parented to UI.view rather than to this effect layer.
			GameEffectBigwin trans = Asset.LoadPrefab<GameEffectBigwin>(UI.view, "effect", "gold_bigwin");
			trans.gain = gain;
			trans.evtId = evtId;
			trans.boxId = boxId;
			if (boxId > 0)
			{
				GameEffectSettleBox.Create(trans.gameObject, boxId,evtId);
			}
			// In single mode with boxId 0, the add-property event for evtId is triggered
			// immediately, at the moment the big-win effect is created.
			if (Game.isSingleMode && boxId == 0)
			{
				EventCenter.Trigger(PropertyEvents.event_add_property,evtId);
			}
		}

		/// <summary>
		/// GoldNum。
		/// </summary>
		public void GoldNum(int seatId, Vector2 fishPos, long gold)
		{
			// The number appears at the fish position, not at the seat.
			GameEffectGoldNum trans = Asset.LoadPrefab<GameEffectGoldNum>(transform, "effect", "gold_num");
			trans.pt = fishPos;
			trans.seatId = seatId;
			trans.gold = gold;
		}

		/// <summary>
		/// boss来袭。
		/// </summary>
		public void BossComing()
		{
			Asset.LoadPrefab<GameEffectBossComing>(transform, "effect", "boss_coming");
		}

		// MARK: Die============================================ 死亡特效 ==============================================
		// state = 1 碰撞
		// state = 2 被锁
		// state = 3 被机枪射中
		// state = 4 被炸弹炸中
		// state = 5 被激光炸中
		// 停止动画。
		public void DieEffectStopAnim(FishView fishView)
		{
			// Stops the bone animator and, when present, the shadow animator, freezing the fish's
			// pose; DieEffectFastAnim sets both to 4 times speed instead.
			fishView.animatorBone.speed = 0; // 动作停止。
			if (fishView.animatorShadow)
			{
				fishView.animatorShadow.speed = 0;
			}
		}
		
		public void DieEffectFastAnim(FishView fishView)
		{
			fishView.animatorBone.speed = 4; // 动作加速。
			if (fishView.animatorShadow)
			{
				fishView.animatorShadow.speed = 4;
			}
		}

		// 播放死亡动画。
		public void DieEffectCatchAnim(FishView fishView)
		{
			// Sets the integer parameter "state" to 1 on both animators; what state 1 plays is
			// defined by the animator controllers.
			fishView.animatorBone.SetInteger("state", 1); // 死亡动画。
			if (fishView.animatorShadow)
			{
				fishView.animatorShadow.SetInteger("state",1);
			}
		}

		// state = 3 机枪 将当前添加的鱼实例放大，透明度1到0，放大4倍，动画0.5秒
		public void DieEffectZoomOutFade(FishView fishView)
		{
			// Clones the fish under this object, keeping its world position, rotation and scale
			// (worldPositionStays true); the original fish is untouched.
			GameObject effect = Instantiate(fishView.gameObject, transform, true);
			// The scale-up by 4 with QuadOut and the fade to 0 run together for 0.5 s, then the
			// clone removes itself.
			effect.RunAction(
				GAction.Sequence(
					GAction.Spawn(
						GAction.ScaleBy(0.5f, 4f, 4f, 4f).Ease(EaseType.QuadOut),
						GAction.BlendTo(0.5f, 0)),
					GAction.RemoveSelf()
				)
			);
		}


		// state = 3 机枪 随机旋转，一般逻辑中不停的设置其角度从而消除奇怪的碰撞
		public void DieEffectRandRotate(FishView fishView)
		{
			// Every 0.1 s a random z rotation is added; RepeatForever gives this sequence no end
			// step of its own.
			fishView.gameObject.RunAction(
				GAction.RepeatForever(
					GAction.Sequence(
						GAction.CallFunc(delegate()
						{
							_RotateRandom(fishView.gameObject);
						}),
						GAction.DelayTime(0.1f)
					)
				)
			);
		}

		// state = 3 机枪 随机旋转，一般逻辑中不停的设置其角度从而消除奇怪的碰撞
		private void _RotateRandom(GameObject go)
		{
			// Both bounds are ints, so Unity's int overload returns 0 to 359 degrees; the angle is
			// added to the current one, not set.
			go.transform.localEulerAngles = go.transform.localEulerAngles +
											new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
		}

		
		public void DieEffectZoomIn1(FishView fishView)
		{
			// Multiplies the current scale, so calls compound: two calls give 1.2 × 1.2 = 1.44
			// times the starting scale.
			fishView.transform.localScale *= 1.2f;
		}

		
		public void DieEffectZoomIn2(FishView fishView)
		{
			// Compounds the same way; one call after DieEffectZoomIn1 gives 1.2 × 1.8 = 2.16.
			fishView.transform.localScale *= 1.8f;
		}

		// state = 4 炸弹 轻微震动
		public void DieEffectShake(FishView fishView)
		{
			// DOShakePosition arguments: 1 s shake, strength 0.05, 25 vibrations, randomness 0, no
			// snapping, no fade-out.
			var shakeDuration = 1;
			var shakeStrength = 0.05f;
			var shakeVibrato = 25;
			var shakeRandomness = 0;
			var shakeSnapping = false;
			var shakeFadeOut = false;


			// Freezes animation as DieEffectStopAnim does, so only the position jitters.
			fishView.animatorBone.speed = 0; // 动作停止。
			if (fishView.animatorShadow)
			{
				fishView.animatorShadow.speed = 0;
			}

			fishView.gameObject.transform.DOShakePosition(shakeDuration, shakeStrength, shakeVibrato, shakeRandomness, shakeSnapping,
				shakeFadeOut);

			// shakeDuration is an int, so 1 + 0.5f gives 1.5 s: the fish is destroyed half a
			// second after the shake ends.
			Destroy(fishView.gameObject, shakeDuration + 0.5f);
		}

		// state = 1 碰撞 1.5s后透明度 1 -> 0
		public void DieEffectFadeout1(FishView fishView)
		{
			// Timeline: 1.5 s hold, 0.5 s fade to 0, removal 2.0 s after the call.
			fishView.gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(1.5f),
					GAction.BlendTo(0.5f, 0),
					GAction.RemoveSelf()
				)
			);
		}

		
		public void DieEffectFadeout2(FishView fishView)
		{
			// Same as DieEffectFadeout1 with a 3.3 s hold, so removal comes at 3.8 s.
			fishView.gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(3.3f),
					GAction.BlendTo(0.5f, 0),
					GAction.RemoveSelf()
				)
			);
		}

		// state = 5 激光 透明度
		public void DieEffectRotateFade(FishView fishView)
		{
			// 1.2 s hold and 0.5 s fade, removed 1.7 s after the call; this variant has no
			// rotation step.
			fishView.gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(1.2f),
					GAction.BlendTo(0.5f, 0)
					,GAction.RemoveSelf()
				)
			);
		}


		// state = 5 激光 旋转透明度
		public void DieEffectRotateFade2(FishView fishView)
		{
			// A full 360° turn over 1.5 s runs alongside a 1 s wait plus 0.5 s fade, so the
			// removal lands as the turn finishes.
			fishView.gameObject.RunAction(
				GAction.Spawn(
					GAction.RotateBy(1.5f, 360f),
					GAction.Sequence(
						GAction.DelayTime(1f),
						GAction.BlendTo(0.5f, 0)
						, GAction.RemoveSelf()
					)
				)
			);

			// NameToLayer returns -1 when no layer is named Effect; then the fish keeps its layer,
			// while the actions above still run.
			if (LayerMask.NameToLayer("Effect") == -1)
			{
				return;
			}

			// GetComponentsInChildren includes the fish's own transform and, by default, only
			// active children, so the root and its active children move to the Effect layer.
			var t = fishView.GetComponentsInChildren<Transform>();

			for (int i = 0; i < t.Length; i++)
			{
				t[i].gameObject.layer = LayerMask.NameToLayer("Effect");
			}
		}
		
		
		// MARK: 屏幕震动

		// state = 3&4 机枪&炸弹 屏幕震动 x 缩放 [0,-0.2], y 缩放 [-0.2,-0.2]
		public void ScreenShake_1()
		{
			// While ScreenShakeCustomize is running, the fixed shakes are skipped entirely,
			// including their sound.
			if (isCustomizeShake)
			{
				return;
			}
			
			float offset = 1;
			
			// Root3D is looked up by name on every call; an object with that name must exist or
			// the next line throws.
			GameObject camGameObject = GameObject.Find("Root3D");
			// Resetting to the origin first makes every offset below relative to the centre, even
			// if a previous shake left it displaced.
			camGameObject.transform.localPosition = Vector2.zero;
			
			// 28 moves of 1/30 s each, about 0.93 s, alternating a diagonal offset with a return
			// to centre; the offsets shrink from 0.18 to 0.02.
			camGameObject.RunAction(GAction.Sequence(
				GAction.MoveTo(0.1f / 3, new Vector2(-0.18f * offset, -0.18f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(0.18f * offset, -0.18f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(-0.16f * offset, -0.16f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(0.14f * offset, 0.14f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(-0.12f * offset, -0.12f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(0.12f * offset, -0.12f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(-0.1f * offset, -0.1f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(0.1f * offset, 0.1f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(-0.08f * offset, -0.08f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(0.06f * offset, -0.06f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(-0.04f * offset, -0.04f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(-0.04f * offset, 0.04f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(-0.02f * offset, -0.02f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0)),
				GAction.MoveTo(0.1f / 3, new Vector2(0.02f * offset, 0.02f * offset)),
				GAction.MoveTo(0.1f / 3, new Vector2(0, 0))
			));

			// Runs in parallel with the position shake: the scale goes to 1.07 in about 0.27 s,
			// then back to 1 in 0.4 s.
			camGameObject.RunAction(GAction.Sequence(
				GAction.ScaleTo(0.8f / 3, 1.07f, 1.07f, 1),
				GAction.ScaleTo(0.8f / 2, 1, 1, 1)));

			Audio.PlayEffect("explode");
		}

		// state = 4 炸弹 屏幕震动 x 缩放 [0,-0.3], y 缩放 [-0.3,-0.3]
		public void ScreenShake_2()
		{
			if (isCustomizeShake)
			{
				return;
			}
			
			// offset scales every peak, so the first is 0.24 × 1.5 = 0.36.
			float offset = 1.5f;

			GameObject camGameObject = GameObject.Find("Root3D");
			camGameObject.transform.localPosition = Vector2.zero;
			
			float speed = 3;
			// 0.1 / 3 gives steps of about 0.033 s; the 40 moves below take about 1.33 s.
			float shotTime = 0.1f / speed;
			
			camGameObject.RunAction(GAction.Sequence(
				GAction.MoveTo(shotTime, new Vector2(-0.24f * offset, -0.24f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.24f * offset, -0.24f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(-0.20f * offset, -0.20f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.20f * offset, -0.20f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(-0.16f * offset, -0.16f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.16f * offset, -0.16f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(-0.14f * offset, -0.14f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.14f * offset, -0.14f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(-0.12f * offset, -0.12f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.12f * offset, -0.12f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(-0.10f * offset, -0.10f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.10f * offset, -0.10f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(-0.08f * offset, -0.08f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.08f * offset, -0.08f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(-0.06f * offset, -0.06f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.06f * offset, -0.06f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(-0.04f * offset, -0.04f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.04f * offset, -0.04f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(-0.02f * offset, -0.02f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0)),
				GAction.MoveTo(shotTime, new Vector2(0.02f * offset, -0.02f * offset)),
				GAction.MoveTo(shotTime, new Vector2(0, 0))
			));

			// The scale phases are 10 steps each: zoom to 1.12 over about 0.33 s, hold 0.33 s,
			// return over 0.33 s, finishing as the position shake does.
			camGameObject.RunAction(GAction.Sequence(
				GAction.ScaleTo(shotTime * 10f, 1.12f, 1.12f, 1),
				GAction.DelayTime(shotTime * 10f),
				GAction.ScaleTo(shotTime * 10f, 1, 1, 1)));

			Audio.PlayEffect("explode");
		}

		// state = 5 激光 屏幕震动
		public void ScreenShake_3()
		{
			// Same shake as ScreenShake_2, including the isCustomizeShake guard and the explode
			// sound.
			ScreenShake_2();
		}

		// state = 4 炸弹 屏幕相机缩放
		public void CameraScaleEffect()
		{
			// Unlike the shakes, this zoom is not blocked by isCustomizeShake and does not reset
			// the position; it reaches 1.4 in 0.05 s and returns over 0.6 s.
			var cam = GameObject.Find("Root3D");

			cam.RunAction(GAction.Sequence(
				GAction.ScaleTo(0.05f, 1.4f, 1.4f, 1),
				GAction.ScaleTo(0.6f, 1, 1, 1)));
		}

		/// <summary>
		/// True from the start of ScreenShakeCustomize until its last action; ScreenShake_1 and
		/// ScreenShake_2 return early while it is set.
		/// </summary>
		private bool isCustomizeShake;
		
		/// <summary>
		/// 屏幕抖动
		/// </summary>
		/// <param name="time">抖动时间</param>
		/// <param name="strength">震动强度</param>
		public void ScreenShakeCustomize(float time, float strength)
		{
			// 除以4是因为四个点是一组
			var offset = (uint)(time * 30 / 4);

			// offset counts groups of four 1/30 s moves. Example: time 1.2 gives 1.2 × 30 / 4 = 9
			// groups; 5 run in the repeat at full strength and the last 4 fade out, 36 moves in
			// all, about 1.2 s. Below 4 groups (time under about 0.53 s) nothing plays and the
			// flag is never set.
			if (offset < 4)
			{
				return;
			}
			
			// Set before the action starts so fixed shakes requested during the run are dropped;
			// only the callback at the end clears it.
			isCustomizeShake = true;
			GameObject heroRoot = GameObject.Find("Root3D");
			heroRoot.transform.localPosition = Vector2.zero;

			// The repeat count is offset - 4 because the four tail groups, at 0.8, 0.6, 0.4 and
			// 0.2 of strength, fill the rest of the time.
			heroRoot.RunAction(GAction.Sequence(
				GAction.Repeat(//重复执行震动，但要占4组的时间
					GAction.Sequence(
						GAction.MoveTo(0.1f / 3, new Vector2(-strength, -strength)),
						GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f)),
						GAction.MoveTo(0.1f / 3, new Vector2(strength, strength)),
						GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f))
					),
					offset - 4
				),
				//剩余4次震动
				GAction.MoveTo(0.1f / 3, new Vector2(-strength * 0.8f, strength * 0.8f)),
				GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f)),
				GAction.MoveTo(0.1f / 3, new Vector2(strength * 0.8f, -strength * 0.8f)),
				GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f)),

				GAction.MoveTo(0.1f / 3, new Vector2(-strength * 0.6f, strength * 0.6f)),
				GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f)),
				GAction.MoveTo(0.1f / 3, new Vector2(strength * 0.6f, -strength * 0.6f)),
				GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f)),

				GAction.MoveTo(0.1f / 3, new Vector2(-strength * 0.4f, strength * 0.4f)),
				GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f)),
				GAction.MoveTo(0.1f / 3, new Vector2(strength * 0.4f, -strength * 0.4f)),
				GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f)),

				GAction.MoveTo(0.1f / 3, new Vector2(-strength * 0.2f, strength * 0.2f)),
				GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f)),
				GAction.MoveTo(0.1f / 3, new Vector2(strength * 0.2f, -strength * 0.2f)),
				GAction.MoveTo(0.1f / 3, new Vector2(0f, 0f)),
				GAction.CallFunc(() =>
				{
					// Clearing the flag after the last move lets ScreenShake_1 and ScreenShake_2
					// run again.
					isCustomizeShake = false;
				})
			));
		}

		
		
		
		// MARK: 粒子特效

		/// <summary>
		/// 小鱼死亡产生特效（小）
		/// </summary>
		public void Star_Particle_Small(Vector2 fishPos, float size = 1)
		{
			// The prefab scale is multiplied by a fixed 0.6.
			GameObject effect = Asset.LoadPrefab(transform, "effect", "catch_star");
			effect.transform.localPosition = fishPos;
			effect.transform.localScale *= .6f;
			// Each burst is destroyed after 1 s, whatever its particle lifetime.
			Destroy(effect, 1f);
		}

		/// <summary>
		/// 大鱼死亡产生特效（大）
		/// </summary>
		public void Star_Particle_Big(Vector2 fishPos, float size = 1)
		{
			GameObject effect = Asset.LoadPrefab(transform, "effect", "catch_star");
			effect.transform.localPosition = fishPos;
			// Example: size 1.3, as passed by GoldBigExplode, gives 1.5 × 1.3 = 1.95 times the
			// prefab scale.
			effect.transform.localScale *= 1.5f * size;
			Destroy(effect, 1f);
		}


		/// <summary>
		/// 小鱼死亡产生特效（烟）
		/// </summary>
		public void Smoke_Particle(Vector2 fishPos, float size = 1)
		{
			// size multiplies the prefab scale; the smoke is removed after 1 s.
			GameObject effect = Asset.LoadPrefab(transform, "effect", "catch_smoke");
			effect.transform.localPosition = fishPos;
			effect.transform.localScale *= size;
			Destroy(effect, 1f);
		}

		/// <summary>
		/// 大鱼死亡产生特效（烟花）
		/// </summary>
		public void Firework_Particle(Vector2 fishPos, float size = 1)
		{
			// Uses the fish_boss_catch prefab and is also removed after 1 s.
			GameObject effect = Asset.LoadPrefab(transform, "effect", "fish_boss_catch");
			effect.transform.localPosition = fishPos;
			effect.transform.localScale *= size;
			Destroy(effect, 1f);
		}

		// MARK: 死亡粒子特效
		// 闪光爆炸
		public void Explode_Flash(Vector2 fishPos, float size = 1f)
		{
			// The position goes through the component's pt field; only the scale is applied here.
			GameEffectExplodeFlash trans = Asset.LoadPrefab<GameEffectExplodeFlash>(transform, "effect", "explode_flash");
			trans.pt = fishPos;
			trans.transform.localScale *= size;
		}
		
		
		public void Gold_Explode(Vector2 fishPos, float size = 1f)
		{
			// Same pattern as Explode_Flash with the gold_explode prefab.
			GameEffectGoldExplode trans = Asset.LoadPrefab<GameEffectGoldExplode>(transform, "effect", "gold_explode");
			trans.pt = fishPos;
			trans.transform.localScale *= size;
		}
		
		// 烟花爆炸
		// state = 5 激光 烟花爆炸，注意这里传的位置是屏幕位置 -> view_ui
		public void Firework_Blue(Vector2 fishPos, float size = 1)
		{
			// Goes through _InstanceParticleEffectPrefab, so size becomes the absolute scale
			// rather than a multiplier and the system destroys itself when it stops.
			_InstanceParticleEffectPrefab("firework_blue", fishPos, size);
			Audio.PlayEffect("effect_firework_blue");
		}
		// state = 5 激光 烟花爆炸，注意这里传的位置是屏幕位置 -> view_ui
		public void Firework_Yellow(Vector2 fishPos, float size = 1)
		{
			_InstanceParticleEffectPrefab("firework_yellow", fishPos, size);
			Audio.PlayEffect("effect_firework_yellow");
		}
		
		// 帽子怪大爆炸
		public void GoldBigExplode(FishView fishView, float delayTime = 1)
		{
			// A fish without nodes gets no explosion at all: the early return also skips the
			// sound.
			var nodes = fishView.nodes;
			if (nodes == null)
			{
				return;
			}
			
			// The UI position is read now, before the delay, so the burst appears where the fish
			// was at call time.
			Vector2 fishPos;
			if(Game.isSingleMode)
			{
				fishPos = GameViewSingleMode.inst.GetFishPosUI(fishView.fishId);
			}
			else
			{
				fishPos = GameView.inst.GetFishPosUI(fishView.fishId);
			}
			// Runs on this effect object, not on the fish, so the delayed burst does not depend on
			// the fish object's actions.
			gameObject.RunAction(GAction.Sequence(
				GAction.DelayTime(delayTime),
				GAction.CallFunc(() =>
				{
					Star_Particle_Big(fishPos, 1.3f);
					Smoke_Particle(fishPos, 1.3f);
					Firework_Particle(fishPos, 1.3f);
					Explode_Flash(fishPos, 1.3f);
					Firework_Yellow(fishPos, 1.3f);
					// 1.2 s at strength 0.32 gives 9 shake groups, and it blocks the fixed shakes
					// for that time.
					ScreenShakeCustomize (1.2f,0.32f);
					// 放倍的烟花...
					for (int i = 0; i < nodes.Length; i++)
					{
						// Null entries in nodes are skipped.
						if (nodes[i] != null)
						{
							// Each node's world position plus its center offset is converted to UI
							// space, and the node's size scales its coin burst.
							var n0 = (Vector2)nodes[i].center;
							var n = Position.View2UI((Vector2)nodes[i].transform.position + n0);
							_InstanceParticleEffectPrefab("coin_explo_new_V2", n, nodes[i].size);
						}
					}
				})
			));

			// The sound plays at call time, delayTime before the visual burst.
			Audio.PlayEffect("boss_gold_explode");
		}

		public void GoldEruptionFall()
		{
			// Centred on the UI; as in _InstanceParticleEffectPrefab, stopAction Destroy makes the
			// system remove itself when done.
			ParticleSystem eff =  Asset.LoadPrefab<ParticleSystem>(transform, "effect", "gold_eruption_fall");
			eff.transform.localPosition = new Vector2(Position.uiWidth * 0.5f, Position.uiHeight * 0.5f);
			var main = eff.main;
			main.stopAction = ParticleSystemStopAction.Destroy;
			
		}

		/// <summary>
		/// 冰冻特效
		/// </summary>
		public void FreezeEffect()
		{
			// Each call adds another overlay at the local origin; all of them stay until
			// UnFreezeEffect.
			var ice = Asset.LoadPrefab(transform,"effect","e_ui_bingdong02");
			ice.transform.localPosition = Vector3.zero;
			freezeGo.Add(ice);
		}

		/// <summary>
		/// 解冻
		/// </summary>
		public void UnFreezeEffect()
		{
			// Destroys every overlay collected by FreezeEffect.
			if (freezeGo != null)
			{
				foreach (var f in freezeGo)
				{
					Destroy(f);
				}
			}
		}
		
		/// <summary>
		/// 锁能量特效
		/// </summary>
		/// <param name="seatId"></param>
		private GameObject[] LockGo = new GameObject[4];

		/// <summary>
		/// Overlays created by FreezeEffect; the LockGo array above holds one lock or fury effect
		/// per seat.
		/// </summary>
		private List<GameObject> freezeGo = new List<GameObject>(); 
		/// <summary>
		/// seatId is 1-based; the slot is seatId - 1, so only seats 1 to 4 fit the array. A new
		/// lock effect destroys what the slot held before taking its place.
		/// </summary>
		public void LockEffect(int seatId)
		{
			// Lock and fury effects share this slot, so a seat shows at most one of them; this
			// step removes either kind.
			if (LockGo[seatId - 1] != null)
			{
				Destroy(LockGo[seatId - 1]);
			}
			LockGo[seatId - 1] = Asset.LoadPrefab(transform, "effect", "lock_common");
          
            if (LockGo[seatId - 1] == null)
            {
                return;
            }

            // The relative seat places the effect at that seat's battery as laid out on the local
            // player's screen.
            int relativeSeatId = Position.GetRelativeSeat(seatId);
            LockGo[seatId - 1].transform.localPosition = Position.GetBatteryPositionUI(relativeSeatId);
        }
		/// <summary>
		/// 解锁
		/// </summary>
		public void UnLockEffect(int seatId)
		{
			// Removes whatever is in the seat's slot, which may be a fury effect from FuryEffect.
			if (LockGo[seatId-1] != null)
			{
				Destroy(LockGo[seatId-1]);
			}
		}
		/// <summary>
		/// 狂暴特效
		/// </summary>
		/// <param name="seatId"></param>
		public void FuryEffect(int seatId)
		{
			// Same slot as LockEffect, so starting fury replaces an active lock marker.
			if (LockGo[seatId-1] != null)
			{
				Destroy(LockGo[seatId-1]);
			}
			
			// Same placement as LockEffect, with the lock_violent prefab.
			LockGo[seatId - 1] = Asset.LoadPrefab(transform, "effect", "lock_violent");
          
            if (LockGo[seatId - 1] == null)
            {
                return;
            }

            int relativeSeatId = Position.GetRelativeSeat(seatId);
            LockGo[seatId - 1].transform.localPosition = Position.GetBatteryPositionUI(relativeSeatId);
        }
		/// <summary>
		/// 狂暴特效结束
		/// </summary>
		/// <param name="seatId"></param>
		public void UnFuryEffect(int seatId)
		{
			// Same as UnLockEffect; either call clears the seat's slot whatever it holds.
			if (LockGo[seatId-1] != null)
			{
				Destroy(LockGo[seatId-1]);
			}
		}
		
		private void _InstanceParticleEffectPrefab(string prefabName, Vector2 pos, float scale)
		{
			// stopAction 必须是 Destroy。否则就没法删除。
			ParticleSystem eff = Asset.LoadPrefab<ParticleSystem>(transform, "effect", prefabName);
			// Unlike the other particle helpers, the scale is set outright, not multiplied into
			// the prefab's scale.
			eff.transform.localPosition = pos;
			eff.transform.localScale = new Vector3(scale, scale, scale);
			var main = eff.main;
			// With Destroy as stopAction, the system removes its own GameObject after its
			// particles finish; these effects get no other cleanup here.
			main.stopAction = ParticleSystemStopAction.Destroy;
		}
		/// <summary>
		/// 瑞兽扣血的数字
		/// </summary>
		public void BeastLoseHp(Vector2 fishPos, long loseHp,long userId)
		{
			var go = Asset.LoadPrefab<GameEffectBeastLoseHp>(transform, "effect", "beast_lose_hp");
			// Play on the component receives all values; this method only creates it.
			go.Play(fishPos,loseHp,userId);
		}

		// 大鱼死亡产生钻石
		private Vector2 targetOffset = new Vector2(-50, -10);
		/// <summary>
		/// The start is jittered by up to 48 units on each axis, and the target is shifted by
		/// targetOffset (-50, -10): a targetPos of (200, 100) becomes (150, 90). _finish is handed
		/// to the component as finishAction.
		/// </summary>
		public void PearlFly(Vector2 fishPos, Vector2 targetPos, System.Action _finish, int flyCount = 1)
		{
			GameEffectDiamondFly trans = Asset.LoadPrefab<GameEffectDiamondFly>(transform, "effect", "pearl_fly");
			float offsetX = UnityEngine.Random.Range(-48f, 48f);
			float offsetY = UnityEngine.Random.Range(-48f, 48f);
			trans.ptFrom = fishPos + new Vector2(offsetX, offsetY);
			trans.ptTo = targetPos + targetOffset;
			trans.count = flyCount;
			trans.finishAction = _finish;
		}

		//大鱼死亡掉落兑换券
		public void CompetitionFly(Vector2 fishPos, Vector2 targetPos,int itemId, int flyCount = 1)
		{
			// Same ±48 jitter and target shift as PearlFly, sharing targetOffset; flyCount becomes
			// dropCnt and itemId is passed through.
			GameEffectCompetitionDropFlyRevision trans = Asset.LoadPrefab<GameEffectCompetitionDropFlyRevision>(transform, "effect", "competition_drop_fly_revision");
			float mw = 48.0f;
			float offsetX = UnityEngine.Random.Range(-mw, mw);
			float offsetY = UnityEngine.Random.Range(-mw, mw);
            trans.dropCnt = flyCount;
			trans.ptFrom = fishPos + new Vector2(offsetX, offsetY);
			trans.ptTo = targetPos + targetOffset;
            trans.itemId = itemId;
		}
	}
}
