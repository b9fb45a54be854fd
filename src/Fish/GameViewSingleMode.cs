using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The fishing table of the single-player guide (Game.isSingleMode): the same view, reached
    /// through its own singleton by the effects that run in single mode. No server table stands
    /// behind it: each guide mission (GuideManager.guideStepId) brings its fish
    /// (Game.fishManagerSingleMode), a hit catches the fish, and the mission's first catch is
    /// committed to the server, whose answer is the next mission; at mission 0 the guide is over
    /// and the player goes back to the lobby (leaving the scene releases the table, SceneGuide).
    /// </summary>
    public class GameViewSingleMode : GameView
    {
        public static new GameViewSingleMode inst;

        /// <summary>The mission whose fish are out, and whether its catch is committed.</summary>
        private int missionId;
        private bool committed;

        protected override void Awake()
        {
            base.Awake();
            inst = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (inst == this)
                inst = null;
        }

        /// <summary>
        /// The guide scene's table, as SceneGame sets up a joined one: the UI roots, the
        /// single-mode game, the player's seat and the mission prompts.
        /// </summary>
        void Start()
        {
            Position.Init();
            UI.canvas = GameObject.Find("Canvas").transform;
            UI.view = GameObject.FindGameObjectWithTag("View").transform;
            Game.InitSingleMode();
            Asset.LoadPrefab(GameObject.Find("RootUI").transform, "ui_player", "player", true);
            UI.view.gameObject.AddComponent<PlayerGuide>();
        }

        /// <summary>
        /// A new mission's fish come in place of the last one's, which swim off; they come again
        /// while the mission is open and none is left.
        /// </summary>
        protected override void Update()
        {
            if (!Game.playing)
                return;
            int current = GuideManager.inst.guideStepId;
            if (current == 0)
            {
                Game.playing = false;
                SceneLoading.LoadScene(SceneLobby.SCENE_LOBBY);
                return;
            }

            double elapse = Utils.GetServerTimeElapse(0);
            if (current != missionId)
            {
                missionId = current;
                committed = false;
                foreach (int fishId in new List<int>(fishes.Keys))
                    FishDie(fishId, FishView.Fish.FISH_DIE_REASON_TERMINATE, 0);
                Game.fishManagerSingleMode.Cache(missionId, elapse);
            }
            else if (!committed && fishes.Count == 0 && Game.fishManagerSingleMode.Count == 0)
            {
                Game.fishManagerSingleMode.Cache(missionId, elapse);
            }

            FishWave wave;
            while ((wave = Game.fishManagerSingleMode.Fetch(elapse)) != null)
                CreateFish(wave.fishResId, wave.fishId, wave.enterTime, wave.frozenTime, wave.pathId, wave.isLastWave);
            base.Update();
        }

        /// <summary>The guide's shots are free: no server takes their gold.</summary>
        protected override void SendFire(long bulletId, Vector2 targetUI, int lockFishId)
        {
        }

        /// <summary>
        /// A hit catches the fish, for its value times the gun multiple, with the effects of a
        /// server's catch; the mission is committed once the fish has died.
        /// </summary>
        protected override void SendCatch(Bullet b, int fishId)
        {
            FishView fish = GetFishByFishId(fishId);
            PlayerInfo me = Game.players.me;
            var items = new List<MsgCommonItem> { new MsgCommonItem(1, (long)Config.GetFish(fish.fishResId).fishValue * me.curWeapon.multiple) };
            EventCenter.Trigger("catch_success", FishView.Fish.FISH_DIE_REASON_BULLET, b.seatId, (int)b.bulletId, fishId, items, me.curWeapon.weaponId, true, 0);
            FishDie(fishId, FishView.Fish.FISH_DIE_REASON_BULLET, b.seatId, items);
            if (!committed)
            {
                committed = true;
                Invoke("CommitMission", dieTime);
            }
        }

        /// <summary>Answered with game_commit_user_guide_mission (Handler): the next mission.</summary>
        void CommitMission()
        {
            NetSender.SendFishMsg("game", "commit_user_guide_mission", "mission_id", missionId);
        }
    }
}
