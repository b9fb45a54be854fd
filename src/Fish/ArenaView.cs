/*
 * Builds and drives the arena match overlay. Start either turns the component off when the table
 * is no match, or loads the arena game prefab, raises "arena_show_title" and adds a panel for each
 * seated player. The handlers that OnEnable registers add panels for later arrivals and load the
 * notices and the result window on match events, each checking Arena.inArena again.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay of an arena match (Arena.inArena): the match title, each seat's score and
    /// bullets panel, the time warning, the bullets-used-up notice and the result window.
    /// Outside a match it does nothing.
    /// </summary>
    public class ArenaView : MonoBehaviour
    {
        void Start()
        {
            if (!Arena.inArena)
            {
                // Turning the component off runs OnDisable, which removes the listeners OnEnable
                // added before Start, so outside a match no arena event reaches this view.
                enabled = false;
                return;
            }
            Asset.LoadPrefab(transform, "ui_arena", "arena_game", true);
            EventCenter.Trigger("arena_show_title");
            if (Game.players != null)
            {
                // Seats are looked up from 1 to 4 and empty (null) seats are skipped; players who
                // sit down later arrive through "player_enter".
                for (int seatId = 1; seatId <= 4; seatId++)
                {
                    PlayerInfo player = Game.players.Get(seatId);
                    if (player != null)
                        AddPlayer(player);
                }
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("player_enter", OnEventPlayerEnter);
            EventCenter.Listen("arena_sync_bullet", OnEventSyncBullet);
            EventCenter.Listen("arena_task_end_notify", OnEventNearlyEnd);
            EventCenter.Listen("arena_end", OnEventArenaEnd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("player_enter", OnEventPlayerEnter);
            EventCenter.Ignore("arena_sync_bullet", OnEventSyncBullet);
            EventCenter.Ignore("arena_task_end_notify", OnEventNearlyEnd);
            EventCenter.Ignore("arena_end", OnEventArenaEnd);
        }

        void AddPlayer(PlayerInfo player)
        {
            var panel = Asset.LoadPrefab<ArenaPlayerProperties>(transform, "ui_arena", "arena_player_properties", true);
            if (panel != null)
                panel.Init(player);
        }

        void OnEventPlayerEnter(object[] arr)
        {
            if (Arena.inArena && enabled)
                AddPlayer((PlayerInfo)arr[0]);
        }

        /// <summary>
        /// Payload: seat, bullets left. The local player's last bullet shows the notice.
        /// </summary>
        void OnEventSyncBullet(object[] arr)
        {
            // The notice loads only for the local seat with no bullets left: with Game.seatId 2, a
            // payload of (2, 0) shows it, while (3, 0) or (2, 5) returns.
            if (!Arena.inArena || (int)arr[0] != Game.seatId || (int)arr[1] > 0)
                return;
            Asset.LoadPrefab(transform, "ui_arena", "arena_bullet_use_up", true);
        }

        /// <summary>
        /// Payload: minutes left in the match.
        /// </summary>
        void OnEventNearlyEnd(object[] arr)
        {
            if (!Arena.inArena)
                return;
            var banner = Asset.LoadPrefab<ArenaNearlyEnd>(transform, "ui_arena", "arena_nearly_end", true);
            if (banner != null)
            {
                banner.SetData((int)arr[0]);
                // The banner removes itself after 3 seconds, so repeated warnings do not pile up
                // for long.
                Destroy(banner.gameObject, 3f);
            }
        }

        void OnEventArenaEnd(object[] arr)
        {
            if (!Arena.inArena)
                return;
            var end = UIPopup.Load<ArenaEnd>("ui_arena", "arena_end", true);
            if (end != null)
                end.InitData((MsgArenaMatchResult)arr[0]);
        }
    }
}
