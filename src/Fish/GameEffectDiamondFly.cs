/*
 * Flies up to ten diamond objects from ptFrom to ptTo and calls finishAction once the last one
 * should have arrived. Init places root, caps the count at 10 and calls DiamondRecovery. That
 * method activates the first _count entries of diamondGo and launches the matching diamondChild
 * entries after 1.8 s plus 0.15 s per index; each is reparented, moved and removed.
 * DiamondRecovery also sets _time, which Init's Invoke reads, so the two must run in this order.
 * Some children also spin through DOTween, depending on forceNoRotate, isPearlSource and
 * Hall.pearl_res.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace Fish
{
    public class GameEffectDiamondFly : MonoBehaviour
    {
        [HideInInspector]
        public Vector2 ptFrom;

        [HideInInspector]
        public Vector2 ptTo;

        [HideInInspector]
        public int seatId;

        [HideInInspector]
        public long count;

        [HideInInspector]
        public float goldDelayTime = 1f;

        [HideInInspector]
        public int evtId;

        public GameObject[] diamondGo;

        public GameObject[] diamondChild;

        public Animator animator;

        public GameObject root;

        public Action finishAction;

        private float _time;

        public bool isPearlSource;

        public bool forceNoRotate;
        void Start()
        {
            Init();
        }

        void Init()
        {
            root.transform.localPosition = ptFrom;

            int _count = GetDiamondFlyCount(count); 
            DiamondRecovery(_count);

            // Example: count 4 and distance 999 give 1.8 + 0.6 + 0.545, about 2.95 s. The last
            // child starts at 2.25 s and arrives at about 2.8 s, so the callback follows 0.15 s
            // later.
            Invoke("FinishFunc", (1.8f + 0.15f * (_count)) + _time);
            Destroy(animator, 5f);
        }

        void FinishFunc()
        {
            if(finishAction != null)
            {
                finishAction();
            }
        }

        void DiamondRecovery(int _count)
        {
            float _distance = Vector2.Distance(ptFrom, ptTo); 
            _time = Mathf.Log10(_distance + 1) / 5.5f;

            // If either array is shorter than _count nothing flies, but FinishFunc is still
            // invoked on its timer.
            if(diamondGo.Length >= _count && diamondChild.Length >= _count)
            {
                for (int i = 0; i < _count; i++)
                {
                    diamondGo[i].SetActive(true);
                    GameObject go = diamondChild[i];
                    go.RunAction(GAction.Sequence(GAction.DelayTime(1.8f + 0.15f * (i)), GAction.CallFunc(() =>
                    {
                        go.transform.SetParent(transform);
                    }), GAction.MoveTo(_time, ptTo), GAction.RemoveSelf()));

                    if (!forceNoRotate)
                    {
                        // Without forceNoRotate, every child spins unless it comes from a pearl
                        // source whose res is "bag", "banger" or "lantern".
                        if(!isPearlSource || (!(Hall.pearl_res == "bag") && !(Hall.pearl_res == "banger") && !(Hall.pearl_res == "lantern")))
                        {
                            go.transform.DOLocalRotate(new Vector3(0f, -800f, 0f), 5, RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
                        }
                    }
                    else
                    {
                        // With forceNoRotate, only a pearl source with res "peal" spins: -800
                        // degrees about Y over 5 s at a constant rate.
                        if (isPearlSource && Hall.pearl_res == "peal")
                        {
                            go.transform.DOLocalRotate(new Vector3(0f, -800f, 0f), 5, RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
                        }
                    }
                }
            }
        }

        int GetDiamondFlyCount(long diamondCount)
        {
            // Counts of 10 or more show ten diamonds; zero or a negative count launches none.
            if (diamondCount >= 10)
            {
                return 10;
            }
            else
            {
                return (int)diamondCount;
            }

        }
    }
}
