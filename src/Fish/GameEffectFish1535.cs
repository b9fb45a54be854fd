/*
 * Runs one boss fish's staged death sequence. Timed action sequences first show a carrier panel,
 * screen effects and a mask. They then load a model whose animator cross-fades on each model
 * round, and each round schedules an explosion followed by the explode-fish calculation. On the
 * last round the model exits and is removed. The extended round swaps in another model, spawns
 * fake coins under a long shake, then explodes and clears the mask.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Fish
{
	public class GameEffectFish1535 :GameEffectBossBaseRole {

		/// <summary>
		/// FakeCoin stops once fakeCoinTimer passes this; adding 0.2 per call gives roughly 26
		/// coins (timer 0 through 5.0).
		/// </summary>
		float fakeCoinTime = 5f;
		float explodeEffectTime = 5f;
		private Animator modelAnimator;
		GameObject modelPrefab;
		protected override void Init()
		{
			base.Init();
			// cloud is static, so it is loaded once and shared by every instance.
			if(cloud == null)
			cloud = Asset.LoadPrefab(transform.parent,"effect","chuchang_nvwa_pingmu");
			bigWinDelayTime = 3.5f;
		}

		float fakeCoinTimer = 0;
		public static GameObject cloud;

		protected override void _DieEventRound(){
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(3.5f),
				GAction.CallFunc(()=>{
					_CarrierBallPanel();				
					PlayScreenEffect();
					PlayBlackMask();
					Audio.PlayEffect("boss_1535_carrier_move");
				}),
				GAction.DelayTime(3.2f),
				GAction.CallFunc(()=>{
					_ModelEffect();
					_CounterEffect(transform);
					EventCenter.Trigger("special_game_music_end",bgMusic,"");
					EventCenter.Trigger("special_game_music_begin",fightMusic);
				})));

			// Same 3.5s delay as the first sequence, so modelAnimator is set before _ModelEffect
			// runs 3.2s later.
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(3.5f),
				GAction.CallFunc(()=>{
					modelPrefab = Asset.LoadPrefab(transform,"effect","shennv_jilifankui1");
					modelAnimator = modelPrefab.GetComponentInChildren<Animator>();
				})));
		}

		protected override void _ModelEffect(){
			roundCounter++;

			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(explodeTime),
				GAction.CallFunc(()=>{
				_ExplodeEffect();
			}),GAction.DelayTime(explodeFishDieDelayTime),
				GAction.CallFunc(()=>{
				_CaleExplodeFish();
			})));

			OnModelEffectFinish();

			// Null when the model has not loaded yet.
			if((modelAnimator != null)){
				modelAnimator.CrossFade("play",0.3f);
			}

			// Only on the final round: exit animation after roundTime + 3s, then the model removes
			// itself.
			if(roundCounter == round){
				if(modelPrefab != null){
					modelPrefab.RunAction(GAction.Sequence(GAction.DelayTime(roundTime + 3f),
						GAction.CallFunc(()=>{
							modelAnimator.CrossFade("exit",0.3f);
						}),GAction.RemoveSelf()));
				}
			}
			GameEffect.inst.ScreenShakeCustomize(2.5f, 0.05f);
			Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
		}

		protected override void DealSmallFishDie(Dictionary<int,List<MsgCommonItem>> catchFishes)
		{
			foreach(var kv in catchFishes)
			{
				int fId = kv.Key;
				List<MsgCommonItem> items = kv.Value;
				// Each list must be non-empty or indexing throws; only the first item's count is
				// reported.
				MsgCommonItem firstItem = items[0];
				EventCenter.Trigger("inner_skill_explode_fish",3,seatId,0,fId,firstItem.itemCount,1.0f,0,false,fishId);
				GameView.inst.FishDie(fId, 3, seatId);
			}
		}


		protected override void _ExplodeEffect(){
			_AwakeExplodeEffect();
			counterGo.NumberAdd();
			CameraEffect();
		}

		protected override GameObject _ExtendModelEffect(){
			roundCounter++;

			GameObject extendEffectGo = UIPopup.Load("effect", extendEffectPrefab);

			if (extendEffectGo == null)
				return null;

			// The extended round replaces the earlier model; the new one loads after 6.5s.
			if(modelPrefab != null){
				GameObject.Destroy(modelPrefab);
			}
			// Captured by both closures: set at 6.5s, read about explodeEffectTime later; if
			// loading fails, the fade is skipped.
			GameObject modelGo = null;

			extendEffectGo.RunAction(GAction.Sequence(GAction.DelayTime(6.5f),GAction.CallFunc(()=>{
				modelGo = Asset.LoadPrefab(transform,"effect","shennv_jilifankui2_2");
			}),GAction.RemoveSelf()));

			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(6.5f),GAction.CallFunc(()=>{
				FakeCoin();
				CameraEffect02();
			}),
			GAction.DelayTime(explodeEffectTime),GAction.CallFunc(()=>{
				_ExplodeEffect();
				_CaleExplodeFish();
			}),GAction.CallFunc(()=>{
					DisPlayBlackMask();
					if(modelGo != null){
					modelGo.RunAction(GAction.BlendTo(1f,0f));
				}
			})));

			OnModelEffectFinish();
			Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus_last");
			return extendEffectGo;
		}

		void FakeCoin(){
			// fakeCoinTimer is never reset here, so later calls return at once.
			if(fakeCoinTimer > fakeCoinTime){
				return;
			}

			fakeCoinTimer += 0.2f;
			// Random point within half the screen each way, e.g. 1920 wide gives x in [-960, 960].
			var offsetX = Screen.width * 0.5f;
			var offsetY = Screen.height * 0.5f;
			float px = UnityEngine.Random.Range(-offsetX, offsetX);
			float py = UnityEngine.Random.Range(-offsetY, offsetY);
			Vector2 newPos = new Vector2(px, py);

			GameEffectFakeCoin.Inst().PlayRandomPosRingSingle(seatId, newPos,0f,false,true);

			// Reschedules itself by name until the timer limit is reached.
			Invoke("FakeCoin",0.2f);
		}

		protected override void CameraEffect(){
			GameEffect.inst.ScreenShakeCustomize(1.5f, 0.2f);
		}

		void CameraEffect02(){
			// Shake lasts as long as the fake-coin window before the explosion.
			GameEffect.inst.ScreenShakeCustomize(explodeEffectTime, 0.1f);
		}

		protected override void PlayAwakeEffect()
		{
			EventCenter.Trigger("boss_awake", fishId);
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(0.5f),GAction.CallFunc(()=>{
				EventCenter.Trigger("special_game_music_end",fightMusic,"");
				EventCenter.Trigger("special_game_music_begin",fightMusicAwake);
			})));
			// Fires 0.2s after the delayed music switch.
			Invoke("PlayScreenEffect",0.7f);
		}
		protected override void OnEventBOSSEvent(params object[] arr)
		{
			// arr[0] must be a string; unknown actions do nothing.
			var action = (string)arr[0];
			if (action == "1535_shake_1")
			{
				GameEffect.inst.ScreenShakeCustomize(2f, 0.05f);
			}
			if (action == "1535_shake_3")
			{
				GameEffect.inst.ScreenShakeCustomize(2f, 0.05f);
			}
			if (action == "1535_shake_4")
			{
				GameEffect.inst.ScreenShakeCustomize(3f, 0.1f);
			}
		}
	}


}
