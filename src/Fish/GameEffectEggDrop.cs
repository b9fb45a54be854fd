/*
 * Holds egg drops from boss kills until the boss ends, then plays them, and also acts as the egg
 * button that opens the hatch window. "game_drop_boss_bgn" stores the catch message once per
 * fishId for item ids 3726 to 3732. For the local seat it also registers a 60 second property
 * event and saves boxId. "boss_end" with the same id removes the entry, fires the stored property
 * event for the local seat and spawns one flying egg per itemCount. Each local egg, on arrival,
 * bumps the hatch drop count, may show the guide and opens the settle box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 蛋掉落特效
    /// </summary>
    public class GameEffectEggDrop : MonoBehaviour
    {
        private const float intervalTime = 0.2f;
        private Dictionary<int, GameEffectDrop.CatchSuccessMsg> dic = new Dictionary<int, GameEffectDrop.CatchSuccessMsg>();
        private int boxId;
        private GameObject guide;

        public GameObject dotClient;
        /// <summary>
        /// 蛋红点
        /// </summary>
        public GameRedDot dot;

        /// <summary>
        /// Pressing the button clears any guide, marks the hatch window for display, requests the
        /// hatch totals from the server and hides the client dot.
        /// </summary>
        public void OnBtnEgg()
        {
            if (guide != null)
            {
                Destroy(guide);
                guide = null;
            }
            Hatch.Instance.isShowWindow = true;
            NetSender.GetHatchTotalInfo();
            dotClient.SetActive(false);
        }

        private void OnEnable()
        {
            EventCenter.Listen("game_drop_boss_bgn", OnEventBossDropBegin);
            EventCenter.Listen("boss_end", OnEventBossDropEndEffect);

        }

        private void OnDisable()
        {
			EventCenter.Ignore("game_drop_boss_bgn", OnEventBossDropBegin);
			EventCenter.Ignore("boss_end", OnEventBossDropEndEffect);
        }

		/// <summary>
		/// A single field shared by all entries; each drop effect sets it before spawning its eggs,
		/// and every egg keeps its own copy for sound and egg counting.
		/// </summary>
		private bool isMe;

		/// <summary>
		/// args [0] 鱼被捕捉返回的消息 [1] 宝箱id
		/// </summary>
		/// <param name="arr"></param>

		void OnEventBossDropBegin(params object[] arr)
        {
			// Begin events that arrive while no game is playing are dropped and never get a
			// matching end effect.
			if (!Game.playing)
			{
				return;
			}
			GameEffectDrop.CatchSuccessMsg msg = (GameEffectDrop.CatchSuccessMsg)arr[0];
			// Only the local player's egg drops set boxId, from arr[1].
			if (dic.ContainsKey(msg.fishId))
			{
				// A fish already stored is skipped, so repeated begin events for one kill queue a
				// single drop.
				return;
			}
			int id = msg.item.itemId;
            if (id == 3726 || 
                    id == 3727 || 
                    id == 3728 || 
                    id == 3729 || 
                    id == 3730 ||
                    id == 3731 || 
                    id == 3732)
            {
                if (msg.seatId == Game.seatId)
				{
					boxId = 0;
					if (arr.Length > 1)
					{
						// arr[1] must be a boxed int when present; otherwise boxId stays 0.
						boxId = (int)arr[1];
					}
					// The event id is stored on msg before it goes into dic, so the end handler
					// can fire it through event_add_property.
					msg.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, msg.item.itemCount, msg.item.itemId);
				}
				dic.Add(msg.fishId, msg);
			}
        }

       

        /// <summary>
        /// 特效播放实体
        /// </summary>
        /// <param name="arr">arr[0] monster_id(int)怪物</param>
        void OnEventBossDropEndEffect(params object[] arr)
        {
			// arr[0] is matched against the fishId keys stored by the begin handler.
			int id = (int)arr[0];
			if (!dic.ContainsKey(id))
			{
				return;
			}
			GameEffectDrop.CatchSuccessMsg msg = dic[id];
			if (msg.seatId == Game.seatId)
			{
                dotClient.SetActive(true);
				EventCenter.Trigger(PropertyEvents.event_add_property, new object[] { msg.evtId });
			}
			// Removing the entry before playing makes a repeated boss_end for the same id do
			// nothing.
			dic.Remove(id);
			PlayDropEffect(msg);
        }

		public void PlayDropEffect(GameEffectDrop.CatchSuccessMsg msg)
		{
			isMe = msg.seatId == Game.seatId;
			Vector2 posDst;
			if (msg.seatId == Game.seatId)
			{
				// Local eggs fly to this object's parent's position; other players' eggs fly to
				// their seat.
				posDst = (Vector2)transform.parent.localPosition;
			}
			else
			{
				posDst = Position.GetSeatPositionUI(Position.GetRelativeSeat(msg.seatId));
			}
			for (int i = 0; i < msg.item.itemCount; i++)
			{
				DropEffectSingle(i, posDst, msg.item.itemId);
			}
		}

		private void DropEffectSingle(int i, Vector2 dstPos, int itemId)
		{
			// flag is a random sign, and fY is 100 to 299 units, so each egg first bursts sideways
			// by that amount at height 0.
			float flag = UnityEngine.Random.Range(-1.0f, 1.0f) > 0 ? -1 : 1;
			float fX = UnityEngine.Random.Range(-1f, 1f);
			float fY = UnityEngine.Random.Range(100, 300) * flag;

            float localFY = 0;
            // These locals capture isMe and boxId when the egg spawns, so the arrival callback
            // uses them even if a later drop changes the fields.
            bool me = isMe;
            int box = boxId;

			Vector2 point1 = new Vector2(fY, localFY);

            if (isMe)
            {
                Audio.PlayEffect("activity_hatch_drop_egg");
            }


            GameObject flyGo = Asset.LoadPrefab(transform.parent.parent, "ui_hatch", Hatch.Instance.GetEggDropEff(itemId), true);
			//宝箱飞掉落的动画
			flyGo.transform.localScale = Vector3.zero;
			// Egg i starts 0.05*i s late, bursts out for 0.5 s, rests for 2.5 s, then takes 1 s to
			// fly in while shrinking to nothing.
			flyGo.RunAction(GAction.Sequence(
				GAction.DelayTime(i * 0.05f),
				GAction.Spawn(GAction.MoveTo(0.5f, point1).Ease(EaseType.CubicOut), GAction.Sequence(GAction.ScaleTo(0.4f, 1.1f, 1.1f).Ease(EaseType.Linear), GAction.ScaleTo(0.1f, 1.0f, 1.0f). Ease(EaseType.Linear))),
				GAction.DelayTime(2.5f),

				GAction.Spawn(GAction.MoveTo(1f, dstPos).Ease(EaseType.CubicIn), GAction.ScaleTo(1f, 0, 0).Ease(EaseType.CubicIn)),
				GAction.CallFunc(() =>
				{
					if (me)
					{
						Hatch.Instance.eggDropCount += 1;
						// The guide appears only up to the tenth egg and only when none is
						// showing, so one the button removed can come back until that count passes
						// 10.
						if (Hatch.Instance.eggDropCount <= 10 && guide == null)
						{
							guide = Asset.LoadPrefab(transform, "ui_hatch", "hatch_yindao_click", true);
						}
						GameEffectSettleBox.GetSettleBox(box);
					}
				}),
				GAction.RemoveSelf()
				));
		}
    }
}
