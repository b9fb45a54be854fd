/*
 * Shows one mystical egg's chip progress as a fill bar and, once the chip count reaches the mature
 * cost, asks the server for its reward at most once per instance. SetData must run before a
 * "hatch_update_players" event arrives, because the handler reads the egg, user id and mature info
 * it stores. The handler picks this user's list out of the event and matches the egg by position,
 * and isMature blocks any later update after the request. MoveToCenter hides the bar, reparents
 * the egg sprite and tweens it to the origin, then raises "hatch_hatch_move_to_center" and removes
 * the egg object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class HatchMystical : MonoBehaviour
    {
        private void OnEnable()
        {
            EventCenter.Listen("hatch_update_players", new Action<object[]>(OnEvtUpdateProgress));
        }

        private void OnDisable()
        {
            EventCenter.Ignore("hatch_update_players", new Action<object[]>(OnEvtUpdateProgress));
        }

        public void SetData(MysticalEgg info, long userId, int index)
        {
            mysticalEgg = info;
            _userId = userId;
            // Mature info is keyed by the tier eggId / 1000, so eggId 3005 looks up key 3; the
            // dictionary indexer throws if that key is missing.
            _matureInfo = Hatch.Instance.matureInfoDict[info.eggId / 1000];
            // The 1f forces float division: 3 chips against a cost of 5 gives 0.6 rather than
            // integer 0.
            pro.fillAmount = 1f * info.chip / _matureInfo.cost_count;
        }

        private void OnEvtUpdateProgress(params object[] arr)
        {
            // arr[0] is a flag, and updates apply only when it is false; arr[1] maps user ids to
            // their eggs.
            var flag = (bool)arr[0];
            var dictionary = (Dictionary<long, List<MysticalEgg>>)arr[1];
            if (isMature)
            {
                return;
            }
            if (!flag && dictionary.ContainsKey(_userId))
            {
                foreach (var mysticalEgg in dictionary[_userId])
                {
                    if (this.mysticalEgg.pos == mysticalEgg.pos)
                    {
                        pro.fillAmount = 1f * mysticalEgg.chip / _matureInfo.cost_count;
                        Debug.Log("pro.fillAmount:" + pro.fillAmount);
                        // Below the cost the bar is updated and the loop ends without a request.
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

        public void MoveToCenter()
        {
            probg.gameObject.SetActive(false);
            pro.gameObject.SetActive(false);
            ani.enabled = false;
            egg.transform.parent = transform.parent;
            egg.RunAction(GAction.Sequence(GAction.Spawn(GAction.MoveTo(1.5f, Vector3.zero), GAction.ScaleTo(1.5f, 1f, 1f, 1f)), GAction.CallFunc(delegate
            {
                EventCenter.Trigger("hatch_hatch_move_to_center", Array.Empty<object>());
            }), GAction.RemoveSelf()));
        }
        
        public Image probg;
        
        public Image pro;
        
        public MatureInfo _matureInfo;
        
        public MysticalEgg mysticalEgg;
        
        public long _userId;

        public Animation ani;
        
        public GameObject egg;

        private bool isMature;
    }
}
