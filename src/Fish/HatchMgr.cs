/*
 * Client-side model for egg hatching. The Hatch singleton keeps configuration tables, the player's
 * pits, egg items drawn from the bag and other players' mystical eggs; message handlers update
 * these lists in place, and helpers pick effects and free pits for the UI. Egg items are rebuilt
 * from Bag.itemArr, either directly by InitEggItem or, after ChangeData sees an egg item change,
 * through the isDirty flag and UpdateEggItem, which also fires the egg list event.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using MotionFramework.Resource;

namespace Fish
{
    /// <summary>
    /// Hatching settings for one star level, looked up by GetMatureInfo.
    /// </summary>
    public class MatureInfo
    {
        public int cost_count;
        public HatchCostType cost_type;
        public int star;
        public int synthesize_cost;
    }

    public class HatchTaskConfigInfo
    {
        public string desc;
        public string desc_str;
        public int task_id;
        public int reward_id;
        public int reward_count;
        public float total_pro;
    }

    public class UnclockHatchPosConfig
    {
        public int conch_count;
    }

    public class MatureEgg
    {
        public int eggId;
        public int times;
    }

    /// <summary>
    /// One hatching slot; eggId 0 marks it empty, as GetFreeEggHitPos and isHaveEgg read it.
    /// </summary>
    public class HatchPit
    {
        public int eggId;
        public long left;
        public int pos;
        public long start_time;
    }

    public class HatchTaskInfo
    {
        public int taskId;
        public int percent;
        public int progress;  // 任务进度也是物品数量
        public int state;
        public int total;  //总共物品数量
    }

    /// <summary>
    /// An egg shown for another player, grouped under a long key in mysticalEggList.
    /// </summary>
    public class MysticalEgg
    {
        public int chip;
        public int eggId;
        public int pos;
        public long sts;
    }

    public class EggTips
    {
        public string probability;
        public string reward;
        public EggTips()
        {}
    }

    public sealed class Hatch
    {
        public enum TabType
        {
            Hatch,
            Synthesize,
            HatchBook,
        }
        private static Hatch inst = null;
        private static readonly object padlock = new object();
        /// <summary>
        ///  获取单例对象
        /// </summary>
        public static Hatch Instance {
             get {
                lock (padlock) {
                    if (inst == null) {
                        inst = new Hatch();
                    }
                    return inst;
                }
            }
        } 

        public List<int> eggBookList;

        /// <summary>
        /// Items picked for synthesis and their star; star follows the last added item and returns
        /// to 0 once the list empties.
        /// </summary>
        public class SynthesizeData
        {
            public int           star;
            public void ClearData()
            {
                star = 0;
                itemList.Clear();
            }
            
            /// <summary>
            /// Overwrites star on every call and accepts the same id more than once.
            /// </summary>
            public void AddItem( int itemId , int tStar)
            {
                star = tStar;
                itemList.Add( itemId );
            }

            /// <summary>
            /// Removes a single occurrence; ids not in the list change nothing.
            /// </summary>
            public void DelItem( int itemId)
            {
                if( itemList.Contains( itemId ) )
                {
                    itemList.Remove( itemId );
                    if( itemList.Count == 0 )
                        star = 0;
                }
            }

            public  List<int>    itemList = new List<int>();
        }
        /// <summary>
        /// Left null by the constructor; GetMatureInfo and the UpdatePitList overloads need these
        /// assigned before they run.
        /// </summary>
        public Dictionary<int, MatureInfo>           matureInfoDict;
        public Dictionary<int, HatchTaskConfigInfo>  hatchTaskInfoDict;
        public List<UnclockHatchPosConfig>    unclockHatchPosConfigs;

        public Dictionary<int, MatureEgg>            matureEggs;
        public List<HatchPit>                        hatchPits;
        public List<HatchTaskInfo>                   hatchTaskInfos;

        public List<BagItemInfo>                     eggItems;
        /// <summary>
        /// Parallel to eggDropEffectList: the item at index i plays the effect at index i.
        /// </summary>
        public List<int>                             eggLists;
        public Dictionary<int, int>                  quickMap;

        public Dictionary<long, List<MysticalEgg>>   mysticalEggList;
        string[] eggDropEffectList;

        public int unclock_num;
        public long now_ts;
        public long st;
        public long et;

        public List<long>                            matureEndTime;
        public Dictionary<int, List<EggTips>>        eggTipsDict;

        public bool eggItemView = false;
        public int eggDropCount = 0;
        public bool isShowWindow = false;
        public TabType tabType;
        public bool isWaitPutEgg = false;
        public int curPitPosition = 0;
        public SynthesizeData synthesizeData;
        /// <summary>
        /// True while an egg change awaits a rebuild; ChangeData ignores further messages until
        /// UpdateEggItem clears it.
        /// </summary>
        private bool isDirty;
        
        public Hatch()
        {
            eggBookList = new List<int>() {
                1001, 2001, 3001, 4001, 5001, 6001 ,
                1002, 2002, 3002, 4002, 5002, 6002 ,
                1003, 2003, 3003, 4003, 5003, 6003 ,
                4004, 5004, 6004, 7000,
                0,0,0
            };

            eggItems = new List<BagItemInfo>();
            eggLists = new List<int>() { 3726, 3727, 3728, 3729, 3730, 3731, 3732 };
            quickMap = new Dictionary<int, int>();
            mysticalEggList = new Dictionary<long, List<MysticalEgg>>();
            eggDropEffectList = new string[] 
            { 
                "egg_guangzhu_baofa_white", "egg_guangzhu_baofa_green", 
                "egg_guangzhu_baofa_blue", "egg_guangzhu_baofa_purple",
                "egg_guangzhu_baofa_golden", "egg_guangzhu_baofa_orenge",
                "egg_guangzhu_baofa_red"
            };
            matureEndTime = new List<long>();
            synthesizeData = new SynthesizeData();
        }

        public void ChangeData(MsgChg msg)
        {
            // Other users' bag changes do not affect this player's eggs.
            if (msg.userId != Me.userId)
                return;

            if (isDirty)
                return;
            
            Dictionary<int, int> item = msg.itm;
            if( item.Count > 0 )
            {
                // Stops at the first changed item whose config's first action is egg; items
                // without a config are skipped.
                foreach (int itemId in item.Keys)
                {
                    Config.Item itemConfig = Config.GetItem( itemId );
                    // Checks that actions is not empty before reading actions[0], like InitEggItem.
                    if( itemConfig != null && itemConfig.actions.Length > 0 && itemConfig.actions[0].Equals("egg") )
                    {
                        isDirty = true;
                        break;
                    }
                }

                if( isDirty )
                {
                    UpdateEggItem();
                }
            }
        }

        public void InitEggItem()
        {
            // Rebuilds from scratch with only positive-count items whose first action is egg;
            // unlike UpdateEggItem it neither reads isDirty nor fires an event.
            eggItems.Clear();
            foreach (var item in Bag.itemArr)
            {
                if(item.count<=0)
                    continue;
                if(item.actions.Count <= 0)
                    continue;
                if (item.actions[0].Equals("egg"))
                {                                 
                    eggItems.Add(item);
                }
            }
        }

        public void UpdateEggItem()
        {
            // Does nothing unless ChangeData marked a change.
            if (!isDirty)
                return;

            isDirty = false;
            eggItems.Clear();
            foreach (var item in Bag.itemArr)
            {
                if(item.count<=0)
                    continue;
                if(item.actions.Count <= 0)
                    continue;
                if (item.actions[0].Equals("egg"))
                {                                 
                    eggItems.Add(item);
                }
            }
            EventCenter.Trigger("hatch_update_egg_list ");
        }

        /// <summary>
        /// An unlock message appends a new pit; the other overloads only update pits already in the
        /// list.
        /// </summary>
        public void UpdatePitList( MsgHatchUnclockPosition msg )
        {
            HatchPit hatchPit = new HatchPit();
            hatchPit.pos = msg.position;                                
            hatchPit.eggId = msg.eggId; 
            hatchPit.left = msg.left;
            hatchPit.start_time = msg.sts; 
            hatchPits.Add(hatchPit);
        }

        public void UpdatePitList( MsgStartHatch msg )
        {
            // Every pit at that position is overwritten; a position not in the list changes
            // nothing.
            foreach (var item in hatchPits)
            {
                if (item.pos == msg.position) 
                {                
                    item.eggId = msg.eggId;
                    item.left = msg.left;
                    item.start_time = msg.sts;
                }
            }
        }

        public void UpdatePitList( MsgDelHatchPosition msg )
        {
            foreach (var item in hatchPits)
            {
                if (item.pos == msg.position) 
                {                
                    item.eggId = msg.eggId;
                    item.left = msg.left;
                    item.start_time = msg.sts;
                }
            }
        }

        public void UpdatePitList( MsgGetHatchReawrds msg )
        {
            foreach (var item in hatchPits)
            {
                if (item.pos == msg.position) 
                {                
                    item.eggId = msg.eggId;
                    item.left = msg.left;
                    item.start_time = msg.sts;
                }
            }
        }

        /// <summary>
        /// Totals egg counts per star, taking the star from the icon name's last character, so two
        /// icons ending in 2 with counts 3 and 1 give quickMap[2] = 4. That character must be a
        /// digit or int.Parse throws.
        /// </summary>
        public void CheckQuickSynthesize()
        {
            quickMap.Clear();
            foreach (var item in eggItems)
            {
                int star = int.Parse(item.icon[item.icon.Length - 1].ToString());
                if (quickMap.ContainsKey(star))
                {
                    quickMap[star] += item.count;
                }else
                {
                    quickMap.Add(star, item.count);
                }
            }
        }

        /// <summary>
        /// 根据星级返回孵化信息
        /// </summary>
        public MatureInfo GetMatureInfo(int star)
        {
            if(matureInfoDict.ContainsKey(star))
            {
                return matureInfoDict[star];
            }
            return null;
        }

        /// <summary>
        /// Existing keys get their lists replaced and a new key sets result.isEnter; the event then
        /// carries that flag and the incoming dictionary, not the merged one.
        /// </summary>
        public void UpdateMysticalEggList(MsgHatchUpdatePlayers result)
        {
            foreach (var pair in result.mysticalEggList)
            {
                if (inst.mysticalEggList.ContainsKey(pair.Key))
                {
                    mysticalEggList[pair.Key] = pair.Value;
                }else
                {
                    result.isEnter = true;
                    inst.mysticalEggList.Add(pair.Key, pair.Value);
                }
            }
            EventCenter.Trigger("hatch_update_players", result.isEnter, result.mysticalEggList);
        }

        /// <summary>
        /// First empty pit in list order, or 0 when every pit holds an egg or the list is empty.
        /// </summary>
        public int GetFreeEggHitPos()
        {
            foreach (var item in inst.hatchPits)
            {
                if(item.eggId == 0)
                {
                   return item.pos;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns true if any pit holds an egg.
        /// </summary>
        public bool isHaveEgg()
        {
           foreach (var item in hatchPits)
           {
               if (item.eggId!=0)
                   return true;
           }
           return false;
        }

        /// <summary>
        /// Requires itemId to be in eggLists: 3728 sits at index 2 and so gives
        /// egg_guangzhu_baofa_blue.
        /// </summary>
        public string GetEggDropEff(int itemId)
        {
            return eggDropEffectList[eggLists.IndexOf(itemId)];
        }

        public void AddEggEffect(Transform transform, int eggId)
        {
            // Clears earlier effects first; Unity destroys these at the end of the frame, so they
            // still count in childCount during this loop.
            for(int i = 0; i < transform.childCount; i++)
                UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);

            string effectName = "";
            if(eggId > 0)
            {
                // The thousands digit picks the effect: 5002 / 1000 = 5 gives hatch_gold. Series 1
                // and any unlisted value leave the name empty and load nothing; eggId 0 or below
                // only clears.
                switch (eggId/1000)
                {
                    case 1:
                        effectName = ""; 
                        break;
                    case 2:
                        effectName = "hatch_crystal"; 
                        break;
                    case 3:
                        effectName = "hatch_diamonds"; 
                        break;
                    case 4:
                        effectName = "hatch_crystal01"; 
                        break;
                    case 5:
                        effectName = "hatch_gold"; 
                        break;
                    case 6:
                        effectName = "hatch_laser"; 
                        break;
                    case 7:
                        effectName = "hatch_gaoji"; 
                        break;
                }     
                if(effectName =="")
                    return ;
                Asset.LoadPrefab(transform, "ui_hatch", effectName, true);      
            }
        }

    }
}
