namespace Fish
{
    /// <summary>
    /// Arena lobby window ("match_info", ui_arena_lobby/arena_main; no view of it is in the first
    /// commit, and nothing asks for that reply), and the arena room's entry request.
    /// </summary>
    public class ArenaMain : WindowBase
    {
        /// <summary>
        /// Asks the server to seat the player in the arena room SceneGame is entering
        /// (Logic.enterRoomId); success comes as "table_info", failure as "match_enter".
        /// </summary>
        public static void MatchEnter()
        {
            NetSender.SendFishMsg("match", "enter", "roomId", Logic.enterRoomId);
        }
    }
}
