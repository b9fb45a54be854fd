/*
 * Drives the room-selection screen. It picks which skeleton serves as room 5, lays out and slides
 * the room list from the player's level and weapon, locks rooms whose minimum weapon is not
 * reached, and badges rooms whose resource groups still need downloading. Awake must run before
 * Start, because every room-5 check and button reads room5 and room5Id. Room buttons go through
 * EnterRoom, which first syncs any missing groups and then calls Logic.EnterRoom; a failed sync
 * re-runs EnterRoom after half a second through a coroutine. The destroyed flag guards UI work in
 * callbacks, and downloading blocks overlapping entries.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
namespace Fish
{
    public class LobbyModeNew : MonoBehaviour
    {
        public SkeletonGraphic room1;

        public SkeletonGraphic room2;
        public SkeletonGraphic room3;
        public SkeletonGraphic room4;
        public SkeletonGraphic room5_bridano;
        public SkeletonGraphic room5_shanhai;

        public DownloadView download1;
        public DownloadView download2;
        public DownloadView download3;
        public DownloadView download4;

        /// <summary>
        /// Room id for the fifth slot, fixed in Awake to either 28007 or 28006.
        /// </summary>
        int room5Id;
        /// <summary>
        /// Whichever of room5_bridano and room5_shanhai Awake chose; every later room-5 lock check,
        /// badge and button goes through this reference, not the two fields.
        /// </summary>
        SkeletonGraphic room5;

        /// <summary>
        /// Set in OnDestroy; CheckRoomRes and the download callbacks check it before touching child
        /// objects, since a sync can finish after the screen is gone.
        /// </summary>
        bool destroyed = false;
        /// <summary>
        /// True while a sync started by EnterRoom is running; any EnterRoom call in that time
        /// returns at once until the completion callback clears it.
        /// </summary>
        bool downloading = false;

        void Awake()
        {
            destroyed = false;
            // Room 28007 takes priority. If it is listed, room 5 uses the shanhai skin, and
            // otherwise it falls back to 28006 with the bridano skin.
            if (RoomList.inst.GetRoomInfo(28007) != null)
            {
                room5Id = 28007;
                room5 = room5_shanhai;
            }
            else
            {
                room5Id = 28006;
                room5 = room5_bridano;
            }

            // Only the chosen room-5 skeleton is activated here; the other one is not touched.
            room5.gameObject.SetActive(true);
        }

        void Start()
        {
            // Layout first, then lock state for rooms 2 to 5, then download badges; room 1 gets
            // neither check, and its button enters without a download step.
            Refresh();
            CheckRoom(room2, 28002);
            CheckRoom(room3, 28003);
            CheckRoom(room4, 28005);
            CheckRoom(room5, room5Id);
            CheckAllRoomRes();

            // Loaded on every start of this screen; LobbyModeTips decides in its own Start whether
            // the popup stays or destroys itself.
            UIPopup.Load("ui_lobby", "lobby_mode_tips");
        }

        /// <summary>
        /// Required groups are cumulative (room 3 needs game2 and game3, room 5 needs game2 through
        /// game5) and match the groups the room buttons pass to EnterRoom.
        /// </summary>
        private void CheckAllRoomRes()
        {
            CheckRoomRes(room2, "game2");
            CheckRoomRes(room3, "game2", "game3");
            CheckRoomRes(room4, "game2", "game3", "game4");
            CheckRoomRes(room5, "game2", "game3", "game4", "game5");
        }

        void OnDestroy()
        {
            destroyed = true;
        }

        /// <summary>
        /// Paired with OnDisable, so a disabled screen does not react to hall data, gold changes or
        /// room-5 requests.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("evt_get_hall_gamedata_sucess", OnEvtGameData);
            EventCenter.Listen("gold_info_change", OnEventGoldChanged);
            EventCenter.Listen("go2room5", Go2Room5);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_get_hall_gamedata_sucess", OnEvtGameData);
            EventCenter.Ignore("gold_info_change", OnEventGoldChanged);
            EventCenter.Ignore("go2room5", Go2Room5);
        }

        /// <summary>
        /// Hall game data re-runs layout and lock checks; download badges are left as they were.
        /// </summary>
        void OnEvtGameData(object[] arr)
        {
            Refresh();
            CheckRoom(room2, 28002);
            CheckRoom(room3, 28003);
            CheckRoom(room4, 28005);
            CheckRoom(room5, room5Id);
        }

        /// <summary>
        /// A gold change re-runs only the lock checks, not the layout.
        /// </summary>
        void OnEventGoldChanged(object[] arr)
        {
            CheckRoom(room2, 28002);
            CheckRoom(room3, 28003);
            CheckRoom(room4, 28005);
            CheckRoom(room5, room5Id);
        }

        /// <summary>
        /// Container of the room entries; Refresh resizes it and sets or tweens its horizontal
        /// offset.
        /// </summary>
        public RectTransform list;


        /// <summary>
        /// Two independent steps. First, at level 13 or above or weapon id 2134 or above, room 1 is
        /// hidden, the list narrows to 1046 and rooms 2 to 4 move left into its space. Second, the
        /// list's X offset comes from the weapon id: -680 from 2134 up, -334 from 2127 to 2133, and
        /// below 2127 a one-time intro slide.
        /// </summary>
        void Refresh()
        {
            if (Me.level >= 13 || Me.weaponId >= 2134)
            {
                room1.gameObject.SetActive(false);
                list.sizeDelta = new Vector2(1046, 500);
                // The three rooms sit 334 apart (188, 522, 856), the same distance as the -334
                // offset used below.
                room2.GetComponent<RectTransform>().anchoredPosition = new Vector2(188, 0);
                room3.GetComponent<RectTransform>().anchoredPosition = new Vector2(522, 0);
                room4.GetComponent<RectTransform>().anchoredPosition = new Vector2(856, 0);
            }

            if (Me.weaponId >= 2134)
            {
                list.anchoredPosition = new Vector2(-680, 0);
            }
            else if (Me.weaponId >= 2127)
            {
                list.anchoredPosition = new Vector2(-334, 0);
            }
            else
            {
                // showed is static, so the intro plays once per run across all instances; later
                // calls for low-weapon players leave the list where the tween left it.
                if (!showed)
                {
                    showed = true;
                    list.anchoredPosition = new Vector2(-680, 0);
                    // Holds the list at X -680 for one second, then moves it to 0 over two
                    // seconds.
                    var seq = DOTween.Sequence();
                    seq.AppendInterval(1);
                    seq.Append(list.DOAnchorPosX(0, 2));
                }
            }
        }


        /// <summary>
        /// Compares the player's weapon id with the room's minWeapon from RoomList. For example,
        /// with minWeapon 2127 and weapon 2120 the skeleton loops its dark animation and the lock
        /// child is shown; at 2127 or above the lock is hidden and no animation is set.
        /// </summary>
        void CheckRoom(SkeletonGraphic room, int roomId)
        {
            var roomInfo = RoomList.inst.GetRoomInfo(roomId);
            // Each room skeleton needs a child named lock; Transform.Find returns null otherwise,
            // and reading gameObject from it throws.
            GameObject @lock = room.transform.Find("lock").gameObject;
            if (Me.weaponId < roomInfo.minWeapon)
            {
                // When AnimationState is null the dark animation is skipped, but the lock is still
                // shown.
                if (room.AnimationState != null)
                {
                    room.AnimationState.SetAnimation(0, "dark", true);
                }
                @lock.SetActive(true);
            }
            else
            {
                @lock.SetActive(false);
            }
        }

        /// <summary>
        /// A positive result from Res.CheckGroups for the given groups shows the room's
        /// download_waiting child and its download prompt; zero hides it.
        /// </summary>
        void CheckRoomRes(SkeletonGraphic room, params string[] pkgs)
        {
            GameObject w = room.transform.Find("download_waiting").gameObject;
            var needdown = Res.CheckGroups(null, pkgs);
            if (needdown > 0)
            {
                if (!destroyed)
                {
                    w.SetActive(true);
                    w.GetComponent<DownloadView>().ShowDownload();
                }
            }
            else
            {
                if (!destroyed)
                {
                    w.SetActive(false);
                }
            }
        }

        public void OnBtnRoom1()
        {
            Logic.EnterRoom(28001);
        }

        /// <summary>
        /// When the groups are already present it enters at once. Otherwise it marks downloading,
        /// shows the view with the amount needed and starts Res.SyncGroups with progress and
        /// completion callbacks. On success it hides the view, re-runs every room's badge (the
        /// shared groups may now cover other rooms) and enters. On failure it logs and schedules
        /// ReEnterRoom, which calls this method again after 0.5 s, repeating while syncs keep
        /// failing.
        /// </summary>
        void EnterRoom(int roomId, SkeletonGraphic room, DownloadView downloadView, params string[] groups)
        {
            // Stops a second room button from starting another sync while one is running.
            if (downloading)
                return;

            var needdown = Res.CheckGroups(null, groups);
            if (needdown > 0)
            {
                downloading = true;
                downloadView.gameObject.SetActive(true);
                downloadView.ShowWaiting(needdown);

                var roomInfo = RoomList.inst.GetRoomInfo(roomId);

                Res.SyncGroups(delegate (float percent)
                {
                    if (!destroyed)
                    {
                        downloadView.SetProgress(percent);
                    }
                }, delegate (bool succss)
                {
                    // Cleared before the result is checked, so the retry through ReEnterRoom can
                    // pass the guard at the top.
                    downloading = false;

                    if (succss)
                    {
                        if (!destroyed)
                        {
                            downloadView.gameObject.SetActive(false);
                            CheckAllRoomRes();
                            Logic.EnterRoom(roomId);
                        }
                    }
                    else
                    {
                        Debug.LogWarningFormat("Enter room failed! room={0}", roomId);
                        // The retry coroutine runs on this MonoBehaviour, so it stops if the
                        // object is destroyed or its GameObject deactivated before the half second
                        // ends.
                        StartCoroutine(ReEnterRoom(roomId, room, downloadView, groups));
                    }
                }, groups);
            }
            else
            {
                Logic.EnterRoom(roomId);
            }
        }

        IEnumerator ReEnterRoom(int roomId, SkeletonGraphic room, DownloadView downloadView, params string[] groups)
        {
            yield return new WaitForSeconds(0.5f);

            EnterRoom(roomId, room, downloadView, groups);
        }

        public void OnBtnRoom2()
        {
            EnterRoom(28002, room2, download2, "game2");
        }

        public void OnBtnRoom3()
        {
            EnterRoom(28003, room3, download3, "game2", "game3");
        }

        public void OnBtnRoom4()
        {
            EnterRoom(28005, room4, download4, "game2", "game3", "game4");
        }

        /// <summary>
        /// Room 5 has no serialized DownloadView; the view is found under whichever skeleton Awake
        /// picked.
        /// </summary>
        public void OnBtnRoom5()
        {
            var downloadView = room5.transform.Find("download_waiting").GetComponent<DownloadView>();

            EnterRoom(room5Id, room5, downloadView, "game2", "game3", "game4", "game5");
        }

        /// <summary>
        /// Handler for the go2room5 event; it ignores its arguments and enters room 5 exactly as
        /// the button does.
        /// </summary>
        void Go2Room5(params object[] arr)
        {
            var downloadView = room5.transform.Find("download_waiting").GetComponent<DownloadView>();

            EnterRoom(room5Id, room5, downloadView, "game2", "game3", "game4", "game5");
        }

        /// <summary>
        /// Static and not reset in this class, so the intro slide in Refresh runs at most once per
        /// run.
        /// </summary>
        static bool showed = false;
    }
}
