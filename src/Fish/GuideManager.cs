namespace Fish
{
    /// <summary>
    /// The forced new-player guide: whether the player still has to go through it, and the
    /// current guide mission ("game_commit_user_guide_mission" gives the next one, 0 ends it).
    /// </summary>
    public class GuideManager
    {
        public static GuideManager inst = new GuideManager();

        public int guideStepId;
        private bool needForceGuide;

        public void SetGameData(MsgGameData msg)
        {
            needForceGuide = msg.gdata.isNeedNewUserGuide;
            guideStepId = msg.gdata.userGuideStep;
        }

        /// <summary>
        /// True when the server does not ask for the forced guide: a new player then goes straight
        /// into a game instead of the guide scene.
        /// </summary>
        public bool IsSkipForceGuide()
        {
            return !needForceGuide;
        }

        public void SetGuideStep(int step)
        {
            guideStepId = step;
            if (step == 0)
                needForceGuide = false;
        }
    }
}
