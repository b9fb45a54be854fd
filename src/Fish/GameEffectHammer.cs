/*
 * Runs the hammer boss reward for one seat. The boss fish is taken from the game view and moved to
 * the centre, and a lightning effect plays. About 9.1 seconds after Init the hit is resolved: it
 * is sent to the server, or in single mode OnEventHammerFire is called locally. OnEventHammerFire,
 * filtered by seat, stores the gain and 1.5s later swaps the title panel for a turntable that
 * shows it, then removes the object. A player_leave event for the same seat destroys whichever
 * panel is still shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectHammer : MonoBehaviour
    {
        int seatId;
        int relativeSeat;
        [HideInInspector]
        public GameObject crab_go;
        long gain;
        int evtId;
        int fishResId;
        int skillId;
        GameObject titlePanel;
        GameObject turntableGo;
        Animator titlePanelAni;

        bool isRobot;
        void OnEnable()
        {
            EventCenter.Listen("hammer_burst", OnEventHammerFire);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        void OnDisable()
        {
            EventCenter.Ignore("hammer_burst", OnEventHammerFire);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }
        /// <summary>
        /// GetFishByFishId must find the fish, because its gameObject is read immediately.
        /// </summary>
        public void Init(int seatId, int fishId, int fishResId)
        {
            this.seatId = seatId;
            this.fishResId = fishResId;
            isRobot = RobotModel.isMyRobot(seatId);
            relativeSeat = Position.GetRelativeSeat(seatId);
            _InitTitlePanel();
            //这时候animator要关闭 因为转盘出的时候才初始化
            //获取金蟹
            if (Game.isSingleMode)
            {
                crab_go = GameViewSingleMode.inst.GetFishByFishId(fishId).gameObject;
            }
            else
            {
                crab_go = GameView.inst.GetFishByFishId(fishId).gameObject;
            }
            crab_go.transform.SetParent(transform);
            // The fish slides to this effect's origin over 2 seconds.
            crab_go.RunAction(GAction.Sequence(
                GAction.MoveTo(2.0f, Vector2.zero)
            ));

            //等金蟹动三秒，现实锤子图片
            //说不能现实图片，暂时改成播动画和音乐，不加银色圈菌菇了
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3f),
                GAction.CallFunc(() =>
                {
                    _GetHammer();
                }),
                //等动画完放出转盘
                GAction.DelayTime(6.1f),
                GAction.CallFunc(() =>
                {
                    if (!Game.isSingleMode)
                    {
                        _SendHammerFire();
                    }
                    else
                    {
                        // Single mode stands in for the server reply, using the local seat and a
                        // fixed gain of 3000, and plays fake coins at this seat.
                        OnEventHammerFire(Game.seatId, 3000);
                        GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6.0f, 1.0f, true, true);
                    }
                })
            ));
            InitSkillId();
        }
        void InitSkillId()
        {
            // Only resource ids 1403 and 1408 map to a skill; any other id leaves skillId at 0.
            if (fishResId == 1403)
            {
                skillId = 5117;
            }
            else if (fishResId == 1408)
            {
                skillId = 5120;
            }
        }

        void OnEventHammerFire(params object[] arr)
        {
            // arr[0] is the seat and arr[1] the gain; parsing its text accepts int, long or string
            // values.
            int seatId = (int)arr[0];
            gain = long.Parse(arr[1].ToString());
            if (seatId != this.seatId)
            {
                return;
            }
            //属性加分提示
            if (seatId == Game.seatId)
            {
                // Only the local seat registers a pending gain; its id is triggered in
                // _TurntableEffect.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(10f, gain, 101);
            }
            //闪电消失，金蟹消失
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1.5f),
                //放出转盘,并加分，
                GAction.CallFunc(() =>
                {
                    _TurntableEffect();
                    if (Game.isSingleMode)
                    {
                        BI.Inst.ReportBi(123123, GuideManager.inst.guideStepId);
                    }
                }),
                GAction.DelayTime(5.5f),
                GAction.RemoveSelf()
            ));
        }
        void _GetHammer()
        {
            GameObject eff = Asset.LoadPrefab(transform, "effect", "effect_shandian", true);
            eff.transform.localPosition = Vector2.zero;
            Audio.PlayEffect("boss_1403");
        }

        void _SendHammerFire()
        {
            //如果是机器人的屏蔽掉
            if (seatId != Game.seatId && !RobotModel.isMyRobot(seatId))
            {
                return;
            }
            List<int> fishIds = new List<int>();
            // Fish ids around the origin are gathered and sent with skillId and this seat.
            fishIds = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 6f, 1f);
            NetSender.DrammerFire(fishIds, skillId, seatId);
        }
        void _InitTitlePanel()
        {
            titlePanel = Asset.LoadPrefab(transform, "effect", "hammer_panel", true);
            if (titlePanel == null)
            {
                return;
            }
            //上下
            Vector2 uiPos = Position.GetFirePositionUI(relativeSeat);
            // Relative seats above 2 put the panel 135 units below the fire point, and other seats
            // 135 above; the turntable uses the same offset.
            int offsetY = (relativeSeat > 2 ? -1 : 1);
            uiPos.y += 135 * offsetY;
            titlePanel.transform.localPosition = uiPos;
            titlePanelAni = titlePanel.GetComponentInChildren<Animator>();
        }
        void _TurntableEffect()
        {
            if (titlePanel)
            {
                Destroy(titlePanel);
            }
            //用转盘表现
            turntableGo = Asset.LoadPrefab(transform, "effect", "gold_hammer_turntable", true);
            if (turntableGo == null)
            {
                return;
            }
            Vector2 uiPos = Position.GetFirePositionUI(relativeSeat);
            int offsetY = (relativeSeat > 2 ? -1 : 1);
            uiPos.y += 135 * offsetY;
            turntableGo.transform.localPosition = uiPos;
            // The first Text under the turntable shows the gain formatted by
            // Utils.GetGainNumberString.
            turntableGo.GetComponentInChildren<Text>().text = Utils.GetGainNumberString(gain);
            // Stored on GameEffect.inst.goTurntable so other code can reach the turntable.
            GameEffect.inst.goTurntable = turntableGo;
            if (seatId == Game.seatId)
            {
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                Audio.PlayEffect("gold_turntable");
            }
            if (Game.isSingleMode)
            {
                // The single-mode report fires two seconds after the turntable appears.
                Invoke("OnTurntableOverBIEvent", 2f);
            }
        }

        void OnEventPlayerLeave(params object[] arr)
        {
            // The leaving seat is read from arr[1], not arr[0] as in hammer_burst.
            int seatId = (int)arr[1];
            if (seatId != this.seatId)
            {
                return;
            }
            //如果转为中也离开了，转盘也消失
            if (turntableGo)
            {
                Destroy(turntableGo);
            }
            if (titlePanel)
            {
                Destroy(titlePanel);
            }
        }

        void OnTurntableOverBIEvent()
        {
            BI.Inst.ReportBi(123124, GuideManager.inst.guideStepId);
        }
    }
}
