/*
 * Builds the lobby: it records the scene, loads the lobby UI prefabs and requests bag, lottery,
 * store, gift store and notice data. After a short delay it decides whether to go straight to the
 * guide or game scene, or to stay and remove the loading overlay.
 */
using UnityEngine;

namespace Fish
{
    public class SceneLobby : MonoBehaviour
    {
        public static string SCENE_LOBBY = "lobby";

        // 重进大厅是否自动开始游戏
        private static bool autoPlayed = false;
        
        /// <summary>
        /// 判断大厅该不该自动开始游戏
        /// </summary>
        public static bool autoPlayedState
        {
            get => autoPlayed;
            set => autoPlayed = value;
        }

        void Start()
        {
            Global.currentScene = SCENE_LOBBY;
            BI.Inst.ReportBi(120003);//返回大厅
            UI.canvas = this.transform;
            Transform root = GameObject.Find("UI").transform;

            Asset.LoadPrefab(root, "ui_lobby", Hall.show_troy ? "lobby_mode" : "lobby_mode_new", true);
            Asset.LoadPrefab(root, "ui_lobby", "lobby", true);
            Asset.LoadPrefab(root, "ui_dock", "dock_lobby", true);

            NetSender.BagInfo();
            NetSender.UpdateLotteryTypes();
            NetSender.RequestStoreConfig();
            NetSender.RequestNewGiftStoreConfig();

            HandlerPlayerProperty.inst.SyncUserData();
            NetSender.SendFishMsg("user", "hallNotice");
            Utils.ListenNextDay();

            Invoke("CheckAutoQuickStart", 0.04f); // 后端隔50ms发背包数据过来，这里需要延时适应后端的节奏
        }

        void CheckAutoQuickStart()
        {
            // Branches are tried in order. A zero-experience player goes to the guide unless it is
            // skipped, and otherwise straight to the game, each only once. After that, a pending
            // quick start flag (which is cleared) or a pending room id sends the player to the
            // game.
            if (!autoPlayed && Me.exp == 0 && !GuideManager.inst.IsSkipForceGuide())
            {
                autoPlayed = true;
                SceneLoading.LoadScene(SceneGuide.SCENE_GUIDE, SceneGame.SCENE_GAME);
            }
            else if (!autoPlayed && Me.exp == 0) // 如果未完成新手引导但选了跳过，进入经典普通金鲨
            {
                autoPlayed = true;
                SceneLoading.LoadScene(SceneGame.SCENE_GAME, SceneGame.SCENE_GAME);
            }
            else if (RoomList.inst.autoQuickStart)
            {
                RoomList.inst.autoQuickStart = false;
                SceneLoading.LoadScene(SceneGame.SCENE_GAME, SceneGame.SCENE_GAME);
            }
            else if (Logic.enterRoomId > 0)
            {
                SceneLoading.LoadScene(SceneGame.SCENE_GAME, SceneGame.SCENE_GAME);
            }
            else
            {
                // The overlay is removed only on this path, where the player stays in the lobby.
                UnityEngine.Object.Destroy(GameObject.Find("Canvas/loading"));
                if (ActivityLuckyWheelModel.activityStep == 2) // 弹出活动轮盘前的提示窗口
                    UIPopup.Load("ui_lucky_wheel", "lucky_wheel_start");
            }
        }
    }
}
