/*
 * Holds the gold, diamonds, medals, conches and item counts that the screens show, and applies
 * gains that animations delay. RegisterPropertyEvent either applies a change at once or queues a
 * Property that is due at sysDelta plus its delay. Update moves sysDelta on and applies each
 * queued change once it is due, while OnEvtAddProperty applies one earlier, by its id. Gold,
 * diamond, medal, conch and item changes all pass through setters or adders that floor the value
 * at zero, and the gold and diamond setters raise their change events. SyncUserData takes the
 * server totals less the queued gains, so those gains land on the server value when they are
 * applied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The player's gold, diamonds, medals, conches and items as the screens show them. A gain
    /// shown by an animation is registered first (RegisterPropertyEvent) and added when the
    /// animation's end triggers PropertyEvents.event_add_property with its id, or at the latest
    /// when its time is up. Changes raise "gold_info_change", "diamond_info_change" (user id,
    /// new value) and "conch_info_chg".
    /// </summary>
    public class HandlerPlayerProperty : MonoBehaviour
    {
        /// <summary>A registered change: count of type (101 gold, 102 diamond, 103 medal, 108 conch, else an item id).</summary>
        public class Property
        {
            public int evtId;
            public int type;
            public long count;
            /// <summary>The sysDelta at which the change is made without its event.</summary>
            public float endTime;
        }

        /// <summary>
        /// These are the type codes ApplyChange switches on; any other type is taken as an item id
        /// and goes to AddItem.
        /// </summary>
        const int Gold = 101;
        const int Diamond = 102;
        const int Medal = 103;
        const int Conch = 108;
        /// <summary>
        /// These are item ids that each have a public field of their own, and SetItem copies their
        /// counts into those fields.
        /// </summary>
        const int FreezeItem = 3101;
        const int LockingItem = 3102;
        const int SummonItem = 3103;
        const int FuryItem = 3104;
        const int Laser1Item = 3106;
        const int Laser2Item = 3107;
        const int Laser3Item = 3108;
        const int Laser4Item = 3109;
        const int BombItem = 3110;
        const int SuperBombItem = 3126;
        const int CompassItem = 3559;
        const int MonopolyDiceItem = 3564;
        /// <summary>
        /// OnEvtItemListReceive refreshes these from the bag every time, even if no change has
        /// touched them yet.
        /// </summary>
        static readonly int[] NamedItems =
        {
            FreezeItem, LockingItem, SummonItem, FuryItem, Laser1Item, Laser2Item, Laser3Item, Laser4Item,
            BombItem, SuperBombItem, CompassItem, MonopolyDiceItem
        };

        public static HandlerPlayerProperty _inst;

        /// <summary>The one instance, made on first use on an object kept across scenes.</summary>
        public static HandlerPlayerProperty inst
        {
            get
            {
                // Unity's overloaded equality also treats a destroyed component as null, so a
                // fresh object is made in that case too.
                if (_inst == null)
                {
                    var go = new GameObject("HandlerPlayerProperty");
                    DontDestroyOnLoad(go);
                    _inst = go.AddComponent<HandlerPlayerProperty>();
                }
                return _inst;
            }
        }

        /// <summary>
        /// This holds the queued changes, and each entry is removed as it is applied.
        /// </summary>
        public List<Property> evtLists = new List<Property>();
        public long gold;
        public long diamond;
        public int medal;
        public int conch;
        public int locking;
        public int freeze;
        public int summon;
        public int fury;
        public int laser1;
        public int laser2;
        public int laser3;
        public int laser4;
        public int bomb;
        public int superBomb;
        public int compass;
        public int monopoly_dice;
        /// <summary>Seconds this object has run; registered changes are timed against it.</summary>
        public float sysDelta;

        /// <summary>
        /// This holds the last count stored per item id; GetItemCount prefers it over the bag, and
        /// OnEvtItemListReceive refreshes its ids as well.
        /// </summary>
        readonly Dictionary<int, int> items = new Dictionary<int, int>();
        /// <summary>
        /// Ids are pre-incremented, so the first id returned is 1.
        /// </summary>
        int lastEvtId;

        void Awake()
        {
            // Only the first instance becomes _inst; a later component does not replace it.
            if (_inst == null)
                _inst = this;
        }

        void OnEnable()
        {
            EventCenter.Listen(PropertyEvents.event_add_property, OnEvtAddProperty);
            EventCenter.Listen("item_list_recive", OnEvtItemListReceive);
            EventCenter.Listen("bag_item_change", OnEvtItemListReceive);
        }

        void OnDisable()
        {
            EventCenter.Ignore(PropertyEvents.event_add_property, OnEvtAddProperty);
            EventCenter.Ignore("item_list_recive", OnEvtItemListReceive);
            EventCenter.Ignore("bag_item_change", OnEvtItemListReceive);
        }

        void Update()
        {
            sysDelta += Time.deltaTime;
            // The loop runs over a copy because Apply removes entries from evtLists, and changing
            // the list while enumerating it would throw.
            foreach (var p in evtLists.ToArray())
            {
                // For example, a change registered at sysDelta 10 with a 2 second delay is applied
                // on the first frame where sysDelta is at least 12.
                if (p.endTime <= sysDelta)
                    Apply(p);
            }
        }

        /// <summary>Shows gold and diamonds as the server has them, less the changes still pending.</summary>
        public void SyncUserData()
        {
            // For example, if the server reports 1000 gold that already includes a queued win of
            // 200, 800 is shown; when that win's animation ends, Apply adds the 200 and the shown
            // gold reaches 1000 without counting the win twice.
            long pendingGold = 0, pendingDiamond = 0;
            foreach (var p in evtLists)
            {
                if (p.type == Gold)
                    pendingGold += p.count;
                else if (p.type == Diamond)
                    pendingDiamond += p.count;
            }
            SetGold(Me.HandlerGetGold() - pendingGold);
            SetDiamond(Me.HandlerGetDiamond() - pendingDiamond);
        }

        public void SetPlayerData(MsgUserInfo msg)
        {
            SetPlayerData(msg.udata);
        }

        public void SetPlayerData(MsgUserInfo.UData data)
        {
            if (data == null)
                return;
            SetGold(data.chip);
            SetDiamond(data.diamond);
            conch = data.conch;
            EventCenter.Trigger("conch_info_chg", conch);
        }

        /// <summary>Takes the counts of the items shown here from the bag (on "item_list_recive" and "bag_item_change").</summary>
        public void OnEvtItemListReceive(object[] arr)
        {
            // The union also covers items first counted through AddItem; any id the bag does not
            // hold is set to 0.
            var ids = new HashSet<int>(NamedItems);
            ids.UnionWith(items.Keys);
            foreach (int id in ids)
            {
                BagItemInfo info = Bag.inst.GetItemInfoById(id);
                SetItem(id, info != null ? info.count : 0);
            }
        }

        /// <summary>
        /// Registers a change made later: by event_add_property with the returned id, or after
        /// processTime seconds (at once for 0).
        /// </summary>
        public int RegisterPropertyEvent(float processTime, long count, int type)
        {
            // An id is taken even for a change applied at once, so ids stay unique across both
            // paths.
            var p = new Property { evtId = ++lastEvtId, type = type, count = count, endTime = sysDelta + processTime };
            // An immediate change is not queued, so a later event_add_property with its id finds
            // nothing and does nothing.
            if (processTime <= 0)
                ApplyChange(type, count);
            else
                evtLists.Add(p);
            return p.evtId;
        }

        /// <summary>Registers gold.</summary>
        public int RegisterPropertyEvent(float processTime, long count)
        {
            return RegisterPropertyEvent(processTime, count, Gold);
        }

        /// <summary>Drops the pending changes (a new table starts from the server's values).</summary>
        public void ClearEvtList()
        {
            evtLists.Clear();
        }

        void OnEvtAddProperty(object[] arr)
        {
            // The first payload element is the event id; Convert.ToInt32 accepts any boxed numeric
            // type.
            if (arr == null || arr.Length == 0 || arr[0] == null)
                return;
            int evtId = Convert.ToInt32(arr[0]);
            // An id already applied, by timeout, at once or by an earlier event, is not found, so
            // a duplicate or late event changes nothing.
            Property p = evtLists.Find(e => e.evtId == evtId);
            if (p != null)
                Apply(p);
        }

        void Apply(Property p)
        {
            // The entry is removed before the change, so SyncUserData stops subtracting it from
            // the server total once the change is in.
            evtLists.Remove(p);
            ApplyChange(p.type, p.count);
        }

        void ApplyChange(int type, long count)
        {
            switch (type)
            {
                case Gold:
                    AddGold(count);
                    break;
                case Diamond:
                    AddDiamond(count);
                    break;
                case Medal:
                    AddMedal((int)count);
                    break;
                case Conch:
                    AddConch((int)count);
                    break;
                default:
                    // Medal, conch and item counts are narrowed from long to int before they are
                    // added.
                    AddItem(type, (int)count);
                    break;
            }
        }

        public void AddGold(long count)
        {
            SetGold(gold + count);
        }

        public void SubtractGold(long count)
        {
            SetGold(gold - count);
        }

        void SetGold(long value)
        {
            // For example, with 50 gold, SubtractGold(80) leaves 0, and gold_info_change carries
            // 0.
            gold = Math.Max(0, value);
            EventCenter.Trigger("gold_info_change", Me.userId, gold);
        }

        public void AddDiamond(long count)
        {
            SetDiamond(diamond + count);
        }

        public void SubtractDiamond(long count)
        {
            SetDiamond(diamond - count);
        }

        void SetDiamond(long value)
        {
            diamond = Math.Max(0, value);
            EventCenter.Trigger("diamond_info_change", Me.userId, diamond);
        }

        public void AddMedal(int count)
        {
            medal = Math.Max(0, medal + count);
        }

        public void SubStractMedal(int count)
        {
            AddMedal(-count);
        }

        public void AddConch(int count)
        {
            conch = Math.Max(0, conch + count);
            EventCenter.Trigger("conch_info_chg", conch);
        }

        public void SubStractConch(int count)
        {
            AddConch(-count);
        }

        public void AddItem(int itemId, int count)
        {
            // The first change to an unseen item builds on its bag count, since GetItemCount falls
            // back to the bag.
            SetItem(itemId, GetItemCount(itemId) + count);
        }

        public void SubtractItem(int itemId, int count)
        {
            AddItem(itemId, -count);
        }

        /// <summary>The count shown for the item; an item not seen yet is taken from the bag.</summary>
        public int GetItemCount(int itemId)
        {
            // Once SetItem has stored an id, this stored count is returned rather than the bag's.
            if (items.TryGetValue(itemId, out int count))
                return count;
            BagItemInfo info = Bag.inst.GetItemInfoById(itemId);
            return info != null ? info.count : 0;
        }

        void SetItem(int itemId, int count)
        {
            count = Math.Max(0, count);
            items[itemId] = count;
            // Ids outside NamedItems are kept only in the items dictionary.
            switch (itemId)
            {
                case FreezeItem: freeze = count; break;
                case LockingItem: locking = count; break;
                case SummonItem: summon = count; break;
                case FuryItem: fury = count; break;
                case Laser1Item: laser1 = count; break;
                case Laser2Item: laser2 = count; break;
                case Laser3Item: laser3 = count; break;
                case Laser4Item: laser4 = count; break;
                case BombItem: bomb = count; break;
                case SuperBombItem: superBomb = count; break;
                case CompassItem: compass = count; break;
                case MonopolyDiceItem: monopoly_dice = count; break;
            }
        }
    }
}
