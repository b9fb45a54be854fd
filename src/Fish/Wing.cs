using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The player's wings: which are held and until when ("game_update_wing_info"), their
    /// states, the one worn, and the wings the game shows ("display_wing"). Wing ids come from
    /// the server offset by 10000 and are kept without it. The privileges grow with the rank of
    /// the best wing in effect (maxWingId): from rank 1 on, faster fire; 2, auto lock; 3, a longer
    /// freeze; 4, immunity; 5, a stronger fury.
    /// </summary>
    public class Wing
    {
        public static Wing inst = new Wing();

        public int dressedWingId;
        /// <summary>The highest rank of the wings in effect; 0 when none.</summary>
        public int maxWingId;

        private readonly Dictionary<int, WingInfo> wings = new Dictionary<int, WingInfo>();
        private readonly List<int> availableIds = new List<int>();

        public bool speedUp { get { return maxWingId >= 1; } }
        public bool autoLock { get { return maxWingId >= 2; } }
        public bool prolong { get { return maxWingId >= 3; } }
        public bool immune { get { return maxWingId >= 4; } }
        public bool furyUp { get { return maxWingId >= 5; } }

        /// <summary>The wings the game shows, in the config's order.</summary>
        public void SetAvailableWingIds(List<int> ids)
        {
            availableIds.Clear();
            if (ids != null)
            {
                foreach (int id in ids)
                {
                    availableIds.Add(ClientId(id));
                }
            }
        }

        public void InitWingsInfo(Dictionary<int, long> expires, Dictionary<int, int> states)
        {
            wings.Clear();
            if (expires != null)
            {
                foreach (var pair in expires)
                {
                    int id = ClientId(pair.Key);
                    wings[id] = new WingInfo { wingId = id, expire = pair.Value };
                }
            }
            if (states != null)
            {
                foreach (var pair in states)
                {
                    WingInfo info;
                    if (wings.TryGetValue(ClientId(pair.Key), out info))
                    {
                        info.state = pair.Value;
                    }
                }
            }
            UpdateMax();
        }

        public void SetWingState(int wingId, int state)
        {
            WingInfo info;
            if (wings.TryGetValue(wingId, out info))
            {
                info.state = state;
            }
            UpdateMax();
        }

        /// <summary>The wings shown by the game, or the held ones before the config arrived.</summary>
        public List<int> GetAllWingIds()
        {
            return availableIds.Count > 0 ? new List<int>(availableIds) : new List<int>(wings.Keys);
        }

        public void SetWingDress(MsgWingDress msg)
        {
            if (msg.code == 0)
            {
                dressedWingId = ClientId(msg.wingId);
            }
        }

        public void SetDressWingId(MsgGameData msg)
        {
            if (msg.gameId == Global.gameId)
            {
                dressedWingId = ClientId(msg.gdata.dressWing);
            }
        }

        /// <summary>Whether the wing is held and not expired (expiry 0: permanent, as bag items).</summary>
        public bool InEffect(int wingId)
        {
            WingInfo info;
            return wings.TryGetValue(wingId, out info) && (info.expire == 0 || info.expire > Utils.GetTimeStamp());
        }

        /// <summary>Seconds the wing still lasts: 0 when not in effect, -1 when it lasts for ever.</summary>
        public int GetLeftTime(int wingId)
        {
            if (!InEffect(wingId))
            {
                return 0;
            }
            WingInfo info = wings[wingId];
            return info.expire == 0 ? -1 : (int)(info.expire - Utils.GetTimeStamp());
        }

        public WingInfo GetWing(int wingId)
        {
            WingInfo info;
            return wings.TryGetValue(wingId, out info) ? info : null;
        }

        public int GetWingState(int wingId)
        {
            WingInfo info;
            return wings.TryGetValue(wingId, out info) ? info.state : 0;
        }

        /// <summary>The wing art is made at one size for every wing.</summary>
        public Vector3 GetWingScale(int wingId)
        {
            return Vector3.one;
        }

        /// <summary>A wing's rank is its place in the wing config, from 1.</summary>
        void UpdateMax()
        {
            maxWingId = 0;
            var configs = Config.GetConfigWings();
            for (int i = 0; i < configs.Count; i++)
            {
                if (InEffect(configs[i].wingId))
                {
                    maxWingId = i + 1;
                }
            }
        }

        static int ClientId(int id)
        {
            return id > 10000 ? id - 10000 : id;
        }
    }
}
