/*
 * Drives the game scene. On entry it records the scene, sets up positions, the shared UI roots and
 * the saved graphics and frame-rate settings. It then either enters the arena match or asks the
 * server for a quick start, depending on the pending room id. The room's UI and background are
 * built only when the "table_info" event arrives, after which the loading overlay is removed and a
 * gift popup check is scheduled. Screen size is polled every frame, and several singletons are
 * reset when the scene is destroyed.
 */
using Fish;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class SceneGame : MonoBehaviour
    {
        /// <summary>
        /// Scene name that the lobby passes to SceneLoading.LoadScene when it sends the player into
        /// a game.
        /// </summary>
        public static string SCENE_GAME = "game";

        /// <summary>
        /// Loading overlay assigned in the Inspector; Awake uses it straight away, so it must be
        /// set, and DestroyLoading clears it once the room is built.
        /// </summary>
        public Loading loading;
        TMPro.TextMeshProUGUI tips;

        Transform root3D;
        Transform rootUI;
        GameObject view;

        private int lastScreenWidth;
        private int lastScreenHeight;

        void Awake()
        {
            loading.LoadBg("lobby", "game");
            loading.FinishLoading();
            // Taken here because Start writes Loading.tips into this label, and Awake always runs
            // before Start.
            tips = loading.tips2;
        }

        void Start()
        {
            Global.currentScene = SCENE_GAME;
            BI.Inst.ReportBi(120004);//进入大厅
            // Seeds the stored size so the first Update does not report a resize that never
            // happened.
            lastScreenWidth = Screen.width;
            lastScreenHeight = Screen.height;
            Position.Init ();
            AutoFire.inst.StopAutoFire(false);

            tips.text = Loading.tips;

            NetSender.BagInfo ();
            UI.canvas = this.transform;
            UI.view = GameObject.FindGameObjectWithTag("View").transform;
            UI.perspectiveCamera = GameObject.Find("Camera_PerspectiveEffect")?.GetComponent<Camera>();
            
            root3D = GameObject.Find("Root3D").transform;
            rootUI = GameObject.Find("RootUI").transform;

            view = GameObject.FindGameObjectWithTag("View");

            // Room ids of 28010 and above go into the arena flow; any lower id, including 0, is
            // sent as a quick start request.
            if (Logic.enterRoomId >= 28010)
            {
                Arena.inArena = true;
                ArenaMain.MatchEnter();
            }
            else
            {
                Arena.inArena = false;
                NetSender.QuickStart(Logic.enterRoomId);
            }
            // Clears the pending id, because the lobby's CheckAutoQuickStart reloads the game
            // whenever enterRoomId is above 0.
            Logic.enterRoomId = 0;
            HandlerPlayerProperty.inst.SyncUserData();
            // Applies the saved quality and frame-rate choices at entry; the same handlers run
            // again on each "set_graphic_quality" event, and they ignore their argument, so null
            // is passed.
            SetGraphicQuality(null);
            SetFPSLevel(null);

            view.AddComponent<GameTaskManagerView>();
        }

        void OnEnable()
        {
            // Both graphics handlers listen to one event, so a single trigger reapplies quality
            // and frame rate together; each Listen is matched by an Ignore with the same delegate
            // in OnDisable.
            EventCenter.Listen("table_info", OnEventTableInfo);
            EventCenter.Listen("set_graphic_quality", SetGraphicQuality);
            EventCenter.Listen("set_graphic_quality", SetFPSLevel);
            EventCenter.Listen("login_out_ret", OnSDKLogout);
        }

        void OnDisable()
        {
            EventCenter.Ignore("table_info", OnEventTableInfo);
            EventCenter.Ignore("set_graphic_quality", SetGraphicQuality); 
            EventCenter.Ignore("set_graphic_quality", SetFPSLevel);
            EventCenter.Ignore("login_out_ret", OnSDKLogout);
        }

        /// <summary>
        /// Resets per-game state held by singletons and stops auto fire, matching the stop call in
        /// Start.
        /// </summary>
        void OnDestroy()
        {
            Debug.Log("SceneGame OnDestroy");

            NewbieReward.inst.ResetNewbieData();
            GoldenPig.inst.GoldenPigRelease();
            NianMonster.inst.Destory();

            AutoFire.inst.StopAutoFire(false);
        }

        private void Update()
        {
            // On any width or height change it stores the new size, recomputes positions and then
            // notifies listeners through "screen_size_changed".
            if (lastScreenWidth != Screen.width || lastScreenHeight != Screen.height)
            {
                lastScreenWidth = Screen.width;
                lastScreenHeight = Screen.height;
                Position.Init();
                EventCenter.Trigger("screen_size_changed");
            }
        }

        private void OnSDKLogout(object[] a)
        {
            Game.Release();
            NetMonitor.Inst.Close();
            Me.ForceLogout();
            SceneLoading.LoadScene("login");
        }

        void OnEventTableInfo(object[] arr)
        {
            LobbyModeTips.enteredRoom = true; //收到roomInfo才算成功进入房间

            // The background is chosen by room id range, testing the highest threshold first; for
            // example, 280045000 fails the first two tests and loads scene_bg_3, and anything
            // below 280020000 gets scene_bg_1.
            if (Game.roomId >= 280060000)
                Asset.LoadPrefab(root3D, "effect", "scene_bg_5", true);
            else if (Game.roomId >= 280050000)
                Asset.LoadPrefab(root3D, "effect", "scene_bg_4", true);
            else if (Game.roomId >= 280030000)
                Asset.LoadPrefab(root3D, "effect", "scene_bg_3", true);
            else if (Game.roomId >= 280020000)
                Asset.LoadPrefab(root3D, "effect", "scene_bg_2", true);
            else
                Asset.LoadPrefab(root3D, "effect", "scene_bg_1", true);

            if (Game.seatId > 2)//右边的玩家上下颠倒，处理好UI
                GameView.inst.transform.localEulerAngles = new Vector3(0, 0, 180);

            Asset.LoadPrefab(rootUI, "ui_player", "player", true);
            Asset.LoadPrefab(rootUI, "ui_dock", "dock_game", true);
            // The competition entry: drops of the competition (show_competition_drop) fly to it.
            Asset.LoadPrefab(rootUI, "ui_game", "competition_btn", true);


            // Feature views are attached to the tagged View object only after room info arrives;
            // Start adds only GameTaskManagerView.
            view.AddComponent<ArenaView>();
            view.AddComponent<BenefitView>();
            view.AddComponent<MiniGameView>();
            view.AddComponent<LevelUpView>();
            view.AddComponent<GoldenPigView>();
            view.AddComponent<LedView>();
            view.AddComponent<PlayerGuide>();
            view.AddComponent<WingTip>();
            view.AddComponent<CertificationView>();
            view.AddComponent<GameUIForgeView>();
            view.AddComponent<NewbieRewardView>();
            view.AddComponent<BigMonsterView>();
            view.AddComponent<AchievementView>();
            view.AddComponent<AutoFireTipView>();
            view.AddComponent<BallinkoView>();
            view.AddComponent<HatchView>();

            Asset.LoadPrefab(view.transform, "ui_player", "player_tips", true);

            // Invoke finds these methods by name, so renaming DestroyLoading or DelayShowPopUI
            // breaks these calls without a compile error; the overlay goes after 0.05 s and the
            // popup check runs after 0.5 s.
            Invoke("DestroyLoading", 0.05f);

            Invoke("DelayShowPopUI", 0.5f);
        }

        /// <summary>
        /// 弹出条件：新手期，升级界面之后
        /// </summary>
        void DelayShowPopUI()
        {
            // Shows only for a player with zero experience whose gift can be shown and has not
            // been claimed, and who is not flagged as a newbie player.
            if (Me.exp == 0 && ThreeDayGiftModel.inst.canShow && !ThreeDayGiftModel.inst.isRewardGeted && !Game.isNewbiePlayer)
            {
                UIPopup.Load("ui_lobby", "3day_gift");
            }
        }

        void DestroyLoading()
        {
            if (loading != null)
            {
                GameObject.Destroy(loading.gameObject);
                loading = null;
            }
        }

        /// <summary>
        /// 设置画质
        /// </summary>
        /// <param name="arr"></param>
        private void SetGraphicQuality(object[] arr)
        {
            // A missing preference defaults to level 1; any value other than 0, 1 or 2 leaves
            // every setting unchanged.
            int level = PlayerPrefs.GetInt("quality_level", 1);
            GameObject cameraBloom = GameObject.Find("Camera_EffectBloom");

            switch (level)
            {
                // Low disables bloom and caps shader LOD at 150; medium and high both enable bloom
                // with LOD 300 and differ only in quality level, 2 versus 3. Every case reapplies
                // the current resolution in full screen.
                case 0://低
                    if (cameraBloom != null)
                    {
                        PostEffect.CameraBloom bloom = cameraBloom.GetComponent<PostEffect.CameraBloom>();
                        if (bloom != null)
                            bloom.enabled = false;
                    }
                    QualitySettings.SetQualityLevel(1);
                    Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                    Shader.globalMaximumLOD = 150;
                    break;
                case 1://中
                    if (cameraBloom != null)
                    {
                        PostEffect.CameraBloom bloom = cameraBloom.GetComponent<PostEffect.CameraBloom>();
                        if (bloom != null)
                            bloom.enabled = true;
                    }
                    QualitySettings.SetQualityLevel(2);
                    Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                    Shader.globalMaximumLOD = 300;
                    break;
                case 2://高
                    if (cameraBloom != null)
                    {
                        PostEffect.CameraBloom bloom = cameraBloom.GetComponent<PostEffect.CameraBloom>();
                        if (bloom != null)
                            bloom.enabled = true;
                    }
                    QualitySettings.SetQualityLevel(3);
                    Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                    Shader.globalMaximumLOD = 300;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 设置帧率
        /// </summary>
        /// <param name="arr"></param>
        private void SetFPSLevel(object[] arr)
        {
            // Maps the saved level to a target frame rate: 0 gives 30, 1 (also the default when
            // unset) gives 40, and 2 gives 60; any other value keeps the current rate.
            int level = PlayerPrefs.GetInt("fps_level", 1);
            switch (level)
            {
                case 0://低
                    Application.targetFrameRate = 30;
                    break;
                case 1://中
                    Application.targetFrameRate = 40;
                    break;
                case 2://高
                    Application.targetFrameRate = 60;
                    break;
                default:
                    break;
            }
        }
    }
}
