// Part of the game server stand-in (not the real server): a fishing table, its seats and fish.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// A table of a room: four seats, the fish groups that entered it (a group's fish ids are its
    /// start id + the wave index) and the fish still alive with their hit points. A fish's hit
    /// points are its multiple × the room's bet × a factor in [1, 2) rolled from the state seed,
    /// the table and the fish id, so the same seed gives the same fish. Times are seconds after the
    /// table started; the table's clock stops while its fish are frozen. Seats are numbered 1-4.
    /// </summary>
    public sealed partial class Table
    {
        public sealed class Group
        {
            public string GrpId;
            public int StartId;
            public double EnT;
            public readonly List<int> Died = new List<int>();
        }

        public sealed class Fish
        {
            public int Id;
            public FishKind Kind;
            public long Hp;
            public double Enter, Exit;
            public Group Group;
        }

        /// <summary>A special fish caught: the seat may now use its skill (drill, hammer, palm,
        /// boss rounds; a fish bomb bursts by itself) at the bet it was caught with.</summary>
        public sealed class Special
        {
            public FishKind Kind;
            public int SeatId;
            public int Bet;
            public int WeaponId;
            public int Round;
            /// <summary>Chip paid by its explosions so far.</summary>
            public long Total;
            /// <summary>Server time of its next timed step (the drill's end, a bomb's next burst; 0: none).</summary>
            public double NextAt;
            /// <summary>The catch_success held back until the skill's answer (the palm).</summary>
            public Newtonsoft.Json.Linq.JObject Catch;
        }

        public const int SeatCount = 4;

        public readonly Room Room;
        public readonly long TableId;
        public readonly double StartTime;
        /// <summary>Server time the current freeze began and is due to end (0: not frozen).</summary>
        public double FrozenAt, FreezeEnd;
        /// <summary>Server time of the table's next game_fish_sync.</summary>
        public double SyncAt;
        readonly int seed;
        public readonly User[] Seats = new User[SeatCount];
        public readonly List<Group> Groups = new List<Group>();
        public readonly Dictionary<int, Fish> Fishes = new Dictionary<int, Fish>();
        public readonly Dictionary<int, Special> Specials = new Dictionary<int, Special>();
        /// <summary>Groups that come after the first one, before the cycle goes on (--groups).</summary>
        public readonly Queue<string> Next = new Queue<string>();
        int nextFishId = 1;
        /// <summary>Groups of Catalog.Cycle brought in so far.</summary>
        int groupCount;
        double nextGroupAt;

        public Table(Room room, long tableId, double now, int seed)
        {
            Room = room;
            TableId = tableId;
            StartTime = now;
            this.seed = seed;
        }

        public double Elapsed(double now) => (FrozenAt > 0 ? FrozenAt : now) - StartTime;

        public IEnumerable<User> Players => Seats.Where(u => u != null);

        /// <summary>The first free seat (1-4), 0 when the table is full.</summary>
        public int FreeSeat() => Array.IndexOf(Seats, null) + 1;

        /// <summary>Stops the fish until the time given (a freeze during a freeze lasts longer).</summary>
        public void Freeze(double now, double until)
        {
            if (FrozenAt == 0) FrozenAt = now;
            FreezeEnd = until;
        }

        /// <summary>Ends the freeze: every fish and group, and the next group, come that much later.</summary>
        public void Unfreeze(double now)
        {
            double d = now - FrozenAt;
            foreach (Fish f in Fishes.Values) { f.Enter += d; f.Exit += d; }
            foreach (Group g in Groups) g.EnT += d;
            nextGroupAt += d;
            FrozenAt = FreezeEnd = 0;
        }

        /// <summary>Brings in a group now (a summoned one).</summary>
        public Group Summon(string grpId, double now) => AddGroup(grpId, Elapsed(now));

        /// <summary>Brings in the groups due by now (one every Catalog.GroupInterval seconds: the
        /// cycle's first, those of Next, then the cycle on) and forgets the groups whose fish all
        /// left or died. Returns the new ones.</summary>
        public List<Group> Advance(double now)
        {
            double t = Elapsed(now);
            var added = new List<Group>();
            while (nextGroupAt <= t)
            {
                string id = groupCount > 0 && Next.Count > 0 ? Next.Dequeue() : Catalog.Cycle[groupCount++ % Catalog.Cycle.Length];
                added.Add(AddGroup(id, nextGroupAt));
                nextGroupAt += Catalog.GroupInterval;
            }
            foreach (Fish f in Fishes.Values.Where(f => f.Exit < t).ToList())
                Fishes.Remove(f.Id);
            Groups.RemoveAll(g => !Fishes.Values.Any(f => f.Group == g));
            return added;
        }

        Group AddGroup(string grpId, double enT)
        {
            var group = new Group { GrpId = grpId, StartId = nextFishId, EnT = enT };
            Wave[] waves = Catalog.Groups.GetValueOrDefault(grpId) ?? Catalog.EventGroups[grpId];
            for (int i = 0; i < waves.Length; i++)
            {
                FishKind kind = Catalog.Fish[waves[i].Kind];
                int id = nextFishId + i;
                long hp = (long)kind.Multiple * Room.HpScale * (100 + Roll(id, 100)) / 100;
                Fishes[id] = new Fish { Id = id, Kind = kind, Hp = hp, Enter = enT + waves[i].Enter, Exit = enT + waves[i].Exit, Group = group };
            }
            nextFishId += waves.Length;
            Groups.Add(group);
            return group;
        }

        /// <summary>A number in [0, n) fixed by the seed, the table and the key.</summary>
        public int Roll(long key, int n)
        {
            ulong x = (ulong)(uint)seed * 0x9E3779B97F4A7C15UL ^ (ulong)TableId * 0xBF58476D1CE4E5B9UL ^ (ulong)key * 0x94D049BB133111EBUL;
            x ^= x >> 31; x *= 0xBF58476D1CE4E5B9UL; x ^= x >> 27; x *= 0x94D049BB133111EBUL; x ^= x >> 31;
            return (int)(x % (ulong)n);
        }

        /// <summary>The fish if it is on the table at that time (entered, not left, not dead).</summary>
        public Fish Alive(int fishId, double now)
        {
            double t = Elapsed(now);
            return Fishes.TryGetValue(fishId, out Fish f) && f.Enter <= t + 1 && f.Exit >= t ? f : null;
        }

        public void Kill(Fish f)
        {
            Fishes.Remove(f.Id);
            f.Group.Died.Add(f.Id);
        }
    }
}
