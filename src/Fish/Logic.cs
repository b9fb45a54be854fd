namespace Fish
{
    /// <summary>
    /// Entering a fishing room from the lobby: the room id is kept for SceneGame, which sends the
    /// quick start (or the arena match entry) once the game scene is up.
    /// </summary>
    public static class Logic
    {
        /// <summary>
        /// The room SceneGame should enter; 0 lets the server pick (quick start). SceneGame clears
        /// it after use.
        /// </summary>
        public static int enterRoomId = 0;

        public static void EnterRoom(int roomId)
        {
            enterRoomId = roomId;
            SceneLoading.LoadScene(SceneGame.SCENE_GAME, SceneGame.SCENE_GAME);
        }

        /// <summary>
        /// Quick start: the server chooses the room.
        /// </summary>
        public static void EnterRoom()
        {
            EnterRoom(0);
        }
    }
}
