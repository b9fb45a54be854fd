/*
 * Plays a boss-kill prize wheel for one seat. The effect flies from the fish to the centre and
 * then to a point beside the seat's cannon. A wheel of up to three nested plates then appears, and
 * each plate in turn spins to a result picked from index. The won amount is counted up, then
 * firing is re-enabled and the prize is credited. Init must run first because it fixes step and
 * precomputes destAngles, and each later stage starts from the previous stage's tween or timer
 * callback. stepCounter is the shared cursor naming the plate that is spinning or has just
 * stopped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

namespace Fish
{
    public class GameEffectFishDragonPlate : MonoBehaviour
    {
        /// <summary>
        /// Compared against the first argument of dragonplate_get and sent with boss_end when the
        /// effect ends.
        /// </summary>
        public int fishId;

        int seatId;
        int relativeSeat;
        /// <summary>
        /// The plate is placed here: 100 units below the seat's fire point for relative seats above
        /// 2, 100 units above it otherwise.
        /// </summary>
        Vector2 seatPos;
        Vector2 fishPos;
        int evtId;
        bool isRotating = false;
        /// <summary>
        /// Seconds each plate spins; rotateNum is the number of full turns per plate level, so
        /// plates 0, 1 and 2 turn about 3, 6 and 9 whole circles.
        /// </summary>
        float rotateTime = 6f;
        float timer = 0f;
        float stepTime = 6f;
        int stepCounter = 0;
        int rotateNum = 3;
        /// <summary>
        /// Relative z rotations added with LocalAxisAdd for plates 0 to 2; only entries up to step
        /// are used.
        /// </summary>
        Vector3[] destAngles = new Vector3[3];
        int[] scores;
        /// <summary>
        /// Winning slot: 0–3 lie on the outer plate, 4–7 on the second, 8–9 on the third, and 10 or
        /// more is the grand prize on the third plate.
        /// </summary>
        int index;
        long gain;
        /// <summary>
        /// Index of the last plate that spins, from 0 to 2, set by InitStep.
        /// </summary>
        int step;
        bool isFinalGain = false;
        GameEffectDragonPlate plateUI;

        void OnEnable()
        {
            EventCenter.Listen("dragonplate_get", OnEventPlateGet);
        }

        void OnDisable()
        {
            EventCenter.Ignore("dragonplate_get", OnEventPlateGet);
        }

        void OnEventPlateGet(params object[] arr)
        {
            int fishBossId = (int)arr[0];
            if (fishBossId != fishId)
            {
                return;
            }
        }

        /// <summary>
        /// scores needs at least 11 entries: 0–9 fill the plate texts and 10 the title. InitStep
        /// and GetDestAngle must finish before FishDieEffect starts the chain that ends in
        /// rotation.
        /// </summary>
        public void Init(int seatId, Vector2 fishPos, int fishId, int[] scores, int index, long gain)
        {
            this.seatId = seatId;
            this.scores = scores;
            this.index = index;
            this.gain = gain;
            this.fishPos = fishPos;
            this.fishId = fishId;

            relativeSeat = Position.GetRelativeSeat(seatId);
            seatPos = Position.GetFirePositionUI(relativeSeat);
            seatPos.y += (relativeSeat > 2 ? -100 : 100);

            InitStep();
            GetDestAngle();
            FishDieEffect();

            // Only the local player's seat registers a pending gain; evtId is triggered in the
            // last callback of FinishEffect, so the amount is credited after the wheel stops.
            if (seatId == Game.seatId)
            {
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30f, gain, 101);
            }
        }

        void FishDieEffect()
        {
            //播转盘出现，和盘子贴合动画
            GameObject effectGo;
            effectGo = Asset.LoadPrefab(transform, "effect", "fish_dragonplate", true);
            effectGo.transform.localPosition = fishPos;

            // Moves to the origin in 1s, holds 0.9s, then moves to seatPos in 0.5s; the plate UI
            // is built only after this, so every later stage waits on this sequence.
            effectGo.RunAction(GAction.Sequence(
                GAction.MoveTo(1f, Vector3.zero),
                GAction.DelayTime(0.9f),
                GAction.MoveTo(0.5f, seatPos),
                GAction.CallFunc(() =>
                {
                   InitPlateUI();
                }),
                GAction.RemoveSelf()
            ));

            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_set");
            }
        }

        void InitPlateUI()
        {
            plateUI = Asset.LoadPrefab<GameEffectDragonPlate>(transform, "effect", "1410_plate", true);
            // The plate root is turned 180° for relative seats above 2, matching the opposite sign
            // of the seatPos offset.
            plateUI.root.transform.localEulerAngles = relativeSeat > 2 ? new Vector3(0f, 0f, 180f) : new Vector3(0f, 0f, 0f);
            plateUI.transform.localPosition = new Vector3(seatPos.x, seatPos.y, -300f);
            InitPlateText();
            StartFlash();
            //抖屏
            EventCenter.Trigger("fire_allow", seatId, false);
            GameObject root3D = GameObject.Find("Root3D");
            GameEffect.inst.ScreenShakeCustomize(1f, 0.05f);
            // Root3D snaps to 1.2 scale with zero duration and eases back to 1 over one second,
            // alongside the screen shake.
            root3D.RunAction(GAction.Sequence(
                GAction.ScaleTo(0f, 1.2f, 1.2f, 1f),
                GAction.ScaleTo(1f, 1f, 1f, 1f)
            ));

        }

        void InitPlateText()
        {
            // Both scores and plateUI.texts must hold at least ten entries.
            for (int i = 0; i < 10; i++)
            {
                plateUI.texts[i].text = scores[i].ToString();
            }
        }

        void InitStep()
        {
            // Maps index to the deepest plate. For example, index 5 gives step 1, so plates 0 and
            // 1 spin. Index 10 or more also uses step 2 and sets isFinalGain.
            if (index < 4)
            {
                step = 0;
            }
            else if (index < 8)
            {
                step = 1;
            }
            else if (index < 10)
            {
                step = 2;
            }
            else
            {
                step = 2;
                isFinalGain = true;

            }
        }
        void GetDestAngle()
        {
            //看看目标角度和三段的
            if (step >= 0)
            {
                destAngles[0].z = -rotateNum * 360 + 45 + index * 90 + UnityEngine.Random.Range(-15, 15);
            }
            if (step >= 1)
            {
                // The result lies deeper, so the outer plate makes three full turns and ends near
                // its start angle.
                destAngles[0].z = -rotateNum * 360 + UnityEngine.Random.Range(-10, 10);
                int num;
                if (index == 4)
                {
                    num = 60;
                }
                else if (index == 5)
                {
                    num = 120;
                }
                else if (index == 6)
                {
                    num = 240;
                }
                else
                {
                    num = 300;
                }
                // Example: index 6 gives -2160+240 = -1920 plus jitter, which is six turns and
                // then 240°.
                destAngles[1].z = -rotateNum * 2 * 360 + num + UnityEngine.Random.Range(-10, 10);
            }
            if (step >= 2)
            {
                destAngles[1].z = -rotateNum * 2 * 360 + UnityEngine.Random.Range(-20, 20);
                int num;
                if (index == 8)
                {
                    num = 120;
                }
                else if (index == 9)
                {
                    num = 240;
                }
                else
                {
                    num = 360;
                }
                // Index 10 or more falls to num 360, one extra full turn: -3240+360 = -2880 before
                // jitter.
                destAngles[2].z = -rotateNum * 3 * 360 + num + UnityEngine.Random.Range(-20, 20);
            }

        }

        void StartFlash()
        {
            // The title shows scores[10]. Its scale-in, 2s hold, scale-out and delay add up to
            // 3.1s, after which the first plate spins.
            InitTitle();
            //黄色头像加金额增加数字
            plateUI.titleText.text = scores[10].ToString();
            //还要闪烁光圈
            GameObject titleGo = plateUI.titleGo;
            titleGo.transform.localScale = Vector3.zero;
            titleGo.RunAction(GAction.Sequence(
                GAction.Show(),
                GAction.ScaleTo(0.2f, 1.2f, 1.2f),
                GAction.ScaleTo(0.1f, 1f, 1f),
                GAction.DelayTime(2f),
                GAction.ScaleTo(0.1f, 1.2f, 1.2f),
                GAction.ScaleTo(0.2f, 0f, 0f),
                GAction.DelayTime(0.5f),
                GAction.CallFunc(() =>
                {
                    StartRotate();
                }),
                GAction.RemoveSelf()
            ));
        }
        void InitTitle()
        {
            // The side images spread 27 units per digit of scores[10]. For example, 12345 has 5
            // digits, so img1 goes to x −135 and img2 to +135.
            float offset = scores[10].ToString().Length * 27;
            plateUI.img1.transform.localPosition = new Vector3(-offset, 0, 0);
            plateUI.img2.transform.localPosition = new Vector3(offset, 0, 0);
        }
        void StartRotate()
        {
            // The growth adds up: by the third plate the needle's y scale is 1.2 above its
            // starting value.
            if (stepCounter > 0)
            {
                //把指示箭头变大
                plateUI.needle.transform.localScale += new Vector3(0f, 0.6f, 0f);
            }
            //转
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_roll");
            }
            // Adds destAngles to the plate's current rotation over rotateTime with InOutQuart
            // easing; completion calls OnFinishRotate.
            plateUI.plates[stepCounter].transform.DOLocalRotate(destAngles[stepCounter], rotateTime, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuart).onComplete = () =>
            {
                OnFinishRotate();
            };
        }

        void OnFinishRotate()
        {
            // While plates remain, the stopped plate's effects play and the counter advances;
            // after the last plate, FinishEffect runs instead.
            if (stepCounter < step)
            {
                // Runs before the increment, so it lights the plate that just stopped; the
                // StartRotate it schedules reads the advanced counter two seconds later.
                OnFinishRotateEffect();
                stepCounter++;
            }
            else
            {
                FinishEffect();
            }
        }

        void OnFinishRotateEffect()
        {
            //圈点亮
            plateUI.arrowBlueEffect[stepCounter].SetActive(true);
            //停止特效
            plateUI.stopEffect.SetActive(false);
            // Re-enabled right after disabling, so the stop effect restarts even if an earlier
            // plate left it active.
            plateUI.stopEffect.SetActive(true);
            //转盘发光，然后再转下个转盘
            if (stepCounter == 0)
            {
                //板子整体转
                plateUI.plateLight.SetActive(true);
            }
            if (stepCounter == 1)
            {
                plateUI.carrierFire.SetActive(true);
            }
            // The next plate starts spinning two seconds after this one stops.
            Invoke("StartRotate", 2f);

            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_roll_stop");
            }
        }
        void FinishEffect()
        {
            // For a non-grand result, the winning text is highlighted on the last plate spun. Its
            // parent is turned by GetResultTextAngle, and the highlight is moved out to that
            // ring's radius.
            if (index < 10)
            {
                plateUI.textBlueEffect[stepCounter].SetActive(true);
                Transform bTrans = plateUI.textBlueEffect[stepCounter].transform;
                float angle = GetResultTextAngle();
                bTrans.parent.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
                bTrans.localPosition = SetBlueEffectPosition();
            }
            else
            {
                //金币喷泉
                plateUI.goldEffect.SetActive(true);
                //框图亮
                plateUI.arrowBlueEffect[2].SetActive(true);
                FinalRewardEffect();
            }
            //停止特效
            plateUI.stopEffect.SetActive(false);
            // Restarted the same way as after each intermediate stop.
            plateUI.stopEffect.SetActive(true);

            // The rolling number appears 2.5s after the stop. Six seconds later, firing is
            // re-enabled, the registered gain is credited and boss_end is raised with fishId and
            // 1410, then this object is removed.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2.5f),
                GAction.CallFunc(() =>
                {
                    InitRollingNumberText();
                }),
                GAction.DelayTime(6f),
            //停特效，转盘消失，获得金币
            GAction.CallFunc(() =>
            {
                //恢复开火
                EventCenter.Trigger("fire_allow", seatId, true);
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                EventCenter.Trigger("boss_end", fishId, 1410);
            }),
                //main里调用后消失
                GAction.RemoveSelf()
            ));
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_roll_stop");
            }
        }

        //最终大奖表现
        void FinalRewardEffect()
        {
            //金花灰
            GameObject goldGo = plateUI.goldEffect.transform.parent.gameObject;
            // After 1.5s the gold group shakes for 2s while popping to 3.3 scale and settling at
            // 3; then the scattering-coin prefab loads.
            goldGo.RunAction(GAction.Sequence(
                GAction.DelayTime(1.5f),
                GAction.CallFunc(() =>
                {
                    //抖屏 震
                    goldGo.transform.DOShakeRotation(2f, new Vector3(0, 0, 50f), 10, 20f, true);
                }),
                GAction.ScaleTo(0.2f, 3.3f, 3.3f),
                GAction.ScaleTo(0.1f, 3f, 3f),
                GAction.CallFunc(() =>
                {
                    //金币散落
                    Asset.LoadPrefab(transform, "effect", "1410_plate_jinbiyuanbao", true);
                }))
            );

            // Unlike the other sounds in this class, the fountain sound plays for every seat, not
            // only the local one.
            Audio.PlayEffect("Effect_Goldfountain", false);
        }

        void InitRollingNumberText()
        {
            // Parented to the plate and shows gain, with its text enlarged 1.5 times.
            GameEffectCarrierBallFloatNumber roolingNum = Asset.LoadPrefab<GameEffectCarrierBallFloatNumber>(plateUI.transform, "effect", "rollingNumber", true);
            roolingNum.gain = gain;
            roolingNum.text.transform.localScale *= 1.5f;
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_countdown", false);
            }
        }
        /// <summary>
        /// Negates the slot offset used in GetDestAngle, leaving out turns and jitter, so the
        /// highlight's parent points at the winning text. For example, stepCounter 0 and index 2
        /// give −225, against the 225° offset the outer plate added.
        /// </summary>
        float GetResultTextAngle()
        {
            float angle;
            if (stepCounter == 0)
            {
                angle = -index * 90 - 45;
            }
            else if (stepCounter == 1)
            {
                if (index == 4)
                {
                    angle = -60f;
                }
                else if (index == 5)
                {
                    angle = -120f;
                }
                else if (index == 6)
                {
                    angle = -240f;
                }
                else
                {
                    angle = -300f;
                }
            }
            else
            {
                if (index == 8)
                {
                    angle = -120f;
                }
                else if (index == 9)
                {
                    angle = -240f;
                }
                else
                {
                    angle = -360f;
                }
            }
            return angle;
        }
        /// <summary>
        /// Highlight radius per ring: 97 for plate 0, 65.8 for plate 1 and 25.1 for plate 2.
        /// </summary>
        Vector3 SetBlueEffectPosition()
        {
            Vector3 pos;
            if (stepCounter == 0)
            {
                pos = new Vector3(0f, 97, 0f);
            }
            else if (stepCounter == 1)
            {
                pos = new Vector3(0f, 65.8f, 0f);
            }
            else
            {
                pos = new Vector3(0f, 25.1f, 0f);
            }
            return pos;
        }
        float CalcAngleSlerp(float x)
        {
            return 1 / (1 + Mathf.Pow(3, -6 * x + 6));

        }
        void Update()
        {
        }
    }
}
