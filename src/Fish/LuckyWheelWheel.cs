/*
 * Drives the three concentric rings of the lucky wheel. It labels each slot from
 * ActivityLuckyWheelModel.wheelInfo, then spins the rings with DOTween so they land on slots
 * chosen from the model's result round and index. InitWheel runs at Start and records, for each
 * ring, which slot holds the arrow icon (value -1), and GetDestAngle later uses those slots.
 * StartRotate staggers the three spins so ring 0 stops first and ring 2 last. Each stop calls
 * OnFinishRotate, which shows stop effects up to the result ring, and the ring-2 stop reports back
 * to luckyWheelMain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;

namespace Fish{
    public class LuckyWheelWheel : MonoBehaviour
    {
        public LuckyWheelMain luckyWheelMain;
        public GameObject[] centers;
        public GameObject[] stopEffects;
        public GameObject[] stopEffects2;
        public Text bigRewardText;
        public Animator needleAni;
        /// <summary>
        /// Slot objects for each ring, rebuilt from the children of centers[i]; rounds[r][i] must
        /// line up with wheelInfo[r][i].
        /// </summary>
        private List<List<GameObject>> rounds = new List<List<GameObject>>();
        //当前要停留的中奖小轮盘
        public int resultIndex = 6;
        //当前转到哪一步
        public int resultStep = 0;

        /// <summary>
        /// Rotation offsets for each ring, computed by GetDestAngle; only z is set, and StartRotate
        /// adds them to each ring's current local rotation.
        /// </summary>
        private Vector3[] destAngles = new Vector3[3];
        private int rotateNum = 5;  //转5圈
        private float rotateTime = 12; //一轮转12秒
        /// <summary>
        /// Slot index of the -1 (arrow) entry in each ring, filled by SetWheelNum; if a ring has
        /// more than one -1, the last one wins.
        /// </summary>
        private int[] arrowIndexs = new int[3];
        private bool isFirstClose = true;

        // Start is called before the first frame update
        void Start()
        {
            InitWheel();
        }

        // Update is called once per frame
        void Update()
        {
        }

        private void InitWheel()
        {
            InitRounds();
            List<List<int>>  wheelInfo = ActivityLuckyWheelModel.wheelInfo;
            // Stops one row short of wheelInfo, so its last row labels no ring; row i labels
            // rounds[i].
            for (int i = 0; i < wheelInfo.Count-1; i++)
            {
                List<int> awrds = wheelInfo[i];
                for (int j = 0; j < awrds.Count; j++)
                {
                    int award = awrds[j];
                    SetWheelNum(i,j,award);
                }
            }

            // Displayed values are stored as amounts added to 100: a purchaseMultiple of 50 shows
            // as 150%.
            bigRewardText.text = (ActivityLuckyWheelModel.purchaseMultiple + 100).ToString()+"%";
        }

        private void InitRounds()
        {
            rounds.Clear();

            // Builds exactly three rings, so centers needs at least three entries.
            for (int i = 0; i < 3; i++)
            {
                List<GameObject> pars = new List<GameObject>();
                for (int j = 0; j < centers[i].transform.childCount; j++)
                {
                    GameObject item = centers[i].transform.GetChild(j).gameObject;
                    pars.Add(item);
                }
                rounds.Add(pars);
            }
        }

        private void SetWheelNum(int _round, int _index, int num)
        {
            Image icon = rounds[_round][_index].GetComponentInChildren<Image>();
            Text  text = rounds[_round][_index].GetComponentInChildren<Text>();
            // Ring 0 has no highlight panel: -1 shows the arrow icon and any other value shows as
            // a percentage.
            if (_round == 0)
            {
                if (num == -1)
                {
                    arrowIndexs[0] = _index;

                    icon.gameObject.SetActive(true);
                    text.gameObject.SetActive(false);
                }
                else
                {
                    text.text = (num+100).ToString()+"%";
                    icon.gameObject.SetActive(false);
                    text.gameObject.SetActive(true);
                }
               
                return;
            }

            // Child 2 of a slot in rings 1 and 2 is a highlight panel with its own Text, shown
            // only for that ring's jackpot value; ring 0 returns before reaching this line.
            GameObject zj = rounds[_round][_index].transform.GetChild(2).gameObject;
            // Ring 1 highlights smallReward and ring 2 highlights bigReward; this match is tested
            // before -1, so a jackpot value of -1 would never mark the arrow.
            int zjCount = _round == 1 ? ActivityLuckyWheelModel.smallReward : ActivityLuckyWheelModel.bigReward;
            if (num == zjCount)
            {
                zj.GetComponentInChildren<Text>().text = (num+100).ToString()+"%";
                zj.SetActive(true);
                
                icon.gameObject.SetActive(false);
                text.gameObject.SetActive(false);              
            }
            else if (num==-1)
            {
                // Recorded so GetDestAngle can stop this ring on its arrow slot.
                arrowIndexs[_round] = _index;
                icon.gameObject.SetActive(true);
                text.gameObject.SetActive(false);
                zj.SetActive(false);              
            }
            else
            {
                text.text = (num+100).ToString()+"%";
                icon.gameObject.SetActive(false);
                text.gameObject.SetActive(true);
                zj.SetActive(false);
            }
            
        }

        /// <summary>
        /// Slot pitch is 15°, 30° and 45° for rings 0, 1 and 2 (24, 12 and 8 slots), and the extra
        /// half pitch lands mid-slot. Rings 0 and 2 turn negative and ring 1 positive, by 5, 10 and
        /// 15 full turns. resultStep picks the ring that lands on resultIndex: earlier rings land
        /// on their arrow, later rings on a random slot, and step 3 or more puts all three on
        /// arrows. Example: step 0 with index 6 gives ring 0 -1800 - (7.5 + 90) = -1897.5°.
        /// </summary>
        private void GetDestAngle()
        {
            int ran2 = UnityEngine.Random.Range(0,12);
            int ran3 = UnityEngine.Random.Range(0, 6);
            if (resultStep == 0)
            {
                destAngles[0].z =  - rotateNum * 360f - (7.5f + resultIndex * 15f);
                destAngles[1].z = rotateNum * 2 * 360f - (15f + ran2 * 30f);
                destAngles[2].z = - rotateNum * 3 * 360f - (22.5f + ran3 * 45f);
            }
            else if (resultStep == 1)
            {
                destAngles[0].z =  - rotateNum * 360f - (7.5f + arrowIndexs[0] * 15f);
                destAngles[1].z = rotateNum * 2 * 360f - (15f + resultIndex * 30f);
                destAngles[2].z =  - rotateNum * 3 * 360f - (22.5f + ran3 * 45f);
            }
            else if (resultStep == 2)
            {
                destAngles[0].z =  - rotateNum * 360f - (7.5f + arrowIndexs[0] * 15f);
                destAngles[1].z = rotateNum * 2 * 360f - (15f + arrowIndexs[1] * 30f);
                destAngles[2].z =  - rotateNum * 3 * 360f - (22.5f + resultIndex * 45f);
            }
            else
            {
                destAngles[0].z =  - rotateNum * 360f - (7.5f + arrowIndexs[0] * 15f);
                destAngles[1].z = rotateNum * 2 * 360f - (15f + arrowIndexs[1] * 30f);
                destAngles[2].z =  - rotateNum * 3 * 360f - (22.5f + arrowIndexs[2] * 45f);
            }
        }

        public void StartRotate()
        {
            // The model must hold the result before this call; a resultRound of 3 makes every ring
            // land on its arrow.
            resultStep = ActivityLuckyWheelModel.resultRound;
            resultIndex = ActivityLuckyWheelModel.resultIndex;
            
                 // Ring 0 spins for 10 s, ring 1 starts 0.35 s later for 11 s, and ring 2 starts
                 // 0.7 s later for 12 s. They therefore stop at 10, 11.35 and 12.7 s in that
                 // order, and the finish callback relies on ring 2 stopping last.
                 GetDestAngle();
                 //第一轮
                 centers[0].transform.DOLocalRotate(destAngles[0], rotateTime - 2f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuad).onComplete = delegate ()
                 {
                     OnFinishRotate(0);
                 };
                 Audio.PlayEffect ("activity_lucky_wheel_spin_outside");
                 // The start delays run as a GAction sequence on this GameObject, separately from
                 // the DOTween spins.
                 gameObject.RunAction (GAction.Sequence(
                     GAction.DelayTime(0.35f),
                     GAction.CallFunc(() =>
                     {
                         //第二轮
                         centers[1].transform.DOLocalRotate(destAngles[1], rotateTime - 1f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuad).onComplete = delegate ()
                         {
                             OnFinishRotate(1);
                         };
                         Audio.PlayEffect ("activity_lucky_wheel_spin_middle");
                     }),
                     GAction.DelayTime(0.35f),
                     GAction.CallFunc(() =>
                     {
                         //第三轮
                         centers[2].transform.DOLocalRotate(destAngles[2], rotateTime, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuad).onComplete = delegate ()
                         {
                             OnFinishRotate(2);
                         };
                         Audio.PlayEffect ("activity_lucky_wheel_spin_inside");

                     })
                 ));

                 needleAni.Play("play");
                 
                 Audio.PlayEffect("activity_lucky_wheel_spin_start");
        }

        /// <summary>
        /// stopEffects[r] marks every ring up to and including resultStep, and stopEffects2[r]
        /// marks only the result ring. Example: with resultStep 1, ring 0 lights stopEffects[0],
        /// ring 1 lights stopEffects[1] and stopEffects2[1], and ring 2 only triggers the finish.
        /// With resultStep 3, all three stopEffects light, and after ring 2 index 3 of both arrays
        /// also lights, so both arrays need four entries.
        /// </summary>
        private void OnFinishRotate(int _step)
        {
            if (resultStep >= _step)
            { 
                stopEffects[_step].SetActive(true);
                if (_step == 0)
                {
                    Audio.PlayEffect("activity_lucky_wheel_stop_outside_point");
                }
                else if(_step==1)
                {
                    Audio.PlayEffect("activity_lucky_wheel_stop_middle_point");
                }
                else if (_step == 2)
                {
                    Audio.PlayEffect("activity_lucky_wheel_stop_inside_point");
                }
            }

            if(_step==2)
            {
                // luckyWheelMain is notified before the big-reward effects below, within the same
                // call.
                FinishEffect();
            }

            if (_step == 2 && resultStep == 3)
            {
                //大奖
                stopEffects[3].SetActive(true);
                stopEffects2[3].SetActive(true);
                Audio.PlayEffect("activity_lucky_wheel_super_reward");
            }

            if (resultStep == _step)
            {
                stopEffects2[_step].SetActive(true);
                if (_step == 0)
                {
                    Audio.PlayEffect("activity_lucky_wheel_stop_outside_twinkle");
                }
                else if (_step == 1)
                {
                    Audio.PlayEffect("activity_lucky_wheel_stop_middle_twinkle");
                }
                else if (_step == 2)
                {

                    Audio.PlayEffect("activity_lucky_wheel_stop_inside_twinkle");
                }
            }
        }

        private void OnFinishRotateEffect()
        {
         }

        private void FinishEffect()
        {
            luckyWheelMain.OnRotateFinished();
        }

        
    }
}
