using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // Token: 0x0200146D RID: 5229
    public class HatchMystical : MonoBehaviour
    {
        // Token: 0x06007D0F RID: 32015 RVA: 0x00372C74 File Offset: 0x00370E74
        private void OnEnable()
        {
            // Progress pushes from the shared mystery-egg broadcast are only handled while this
            // object is enabled; the handler is detached again in OnDisable.
            EventCenter.Listen("hatch_update_players", new Action<object[]>(OnEvtUpdateProgress));
        }

        // Token: 0x06007D10 RID: 32016 RVA: 0x00372C8F File Offset: 0x00370E8F
        private void OnDisable()
        {
            EventCenter.Ignore("hatch_update_players", new Action<object[]>(OnEvtUpdateProgress));
        }

        // Token: 0x06007D11 RID: 32017 RVA: 0x00372CAA File Offset: 0x00370EAA
        public void SetData(MysticalEgg info, long userId, int index)
        {
            mysticalEgg = info;
            _userId = userId;
            // The maturity tier is the egg id divided by 1000, so eggId 3042 looks up tier 3. The
            // tier must already be in the dictionary or this throws.
            _matureInfo = Hatch.Instance.matureInfoDict[info.eggId / 1000];
            // Multiplying by 1f forces float division: 30 chips against a cost_count of 120 gives
            // a fill of 0.25 instead of integer 0.
            pro.fillAmount = 1f * info.chip / _matureInfo.cost_count;
        }

        // Token: 0x06007D12 RID: 32018 RVA: 0x00372CEC File Offset: 0x00370EEC
        private void OnEvtUpdateProgress(params object[] arr)
        {
            var flag = (bool)arr[0];
            var dictionary = (Dictionary<long, List<MysticalEgg>>)arr[1];
            // Once maturity has been reported, later pushes are ignored, so the reward request is
            // sent only once per instance.
            if (isMature)
            {
                return;
            }
            // Only pushes whose first argument is false and that carry entries for this player are
            // applied.
            if (!flag && dictionary.ContainsKey(_userId))
            {
                foreach (var mysticalEgg in dictionary[_userId])
                {
                    // Eggs are matched by slot position, not by id.
                    if (this.mysticalEgg.pos == mysticalEgg.pos)
                    {
                        pro.fillAmount = 1f * mysticalEgg.chip / _matureInfo.cost_count;
                        Debug.Log("pro.fillAmount:" + pro.fillAmount);
                        // Below the cost the bar just updates; at or above it the reward is
                        // requested and the egg is marked mature.
                        if (mysticalEgg.chip < _matureInfo.cost_count)
                        {
                            break;
                        }
                        NetSender.GetHatchRewardsGame(this.mysticalEgg.pos);
                        isMature = true;
                        break;
                    }
                }
            }
        }

        // Token: 0x06007D13 RID: 32019 RVA: 0x00372DD4 File Offset: 0x00370FD4
        public void MoveToCenter()
        {
            probg.gameObject.SetActive(false);
            pro.gameObject.SetActive(false);
            ani.enabled = false;
            // Reparenting the egg to this object's parent lets it outlive and move independently
            // of the item while the bar and animation are hidden.
            egg.transform.parent = transform.parent;
            // Moves to the origin and scales to 1 over 1.5 s in parallel, then announces arrival
            // before removing the egg.
            egg.RunAction(GAction.Sequence(GAction.Spawn(GAction.MoveTo(1.5f, Vector3.zero), GAction.ScaleTo(1.5f, 1f, 1f, 1f)), GAction.CallFunc(delegate
            {
                EventCenter.Trigger("hatch_hatch_move_to_center", Array.Empty<object>());
            }), GAction.RemoveSelf()));
        }
        
        // Token: 0x04006ED7 RID: 28375
        public Image probg;
        
        // Token: 0x04006ED8 RID: 28376
        public Image pro;
        
        // Token: 0x04006ED9 RID: 28377
        public MatureInfo _matureInfo;
        
        // Token: 0x04006EDA RID: 28378
        public MysticalEgg mysticalEgg;
        
        // Token: 0x04006EDB RID: 28379
        public long _userId;

        // Token: 0x04006EDC RID: 28380
        public Animation ani;
        
        // Token: 0x04006EDD RID: 28381
        public GameObject egg;

        // Token: 0x04006EDE RID: 28382
        private bool isMature;
    }
}
