namespace Fish
{
    /// <summary>
    /// The artifact window (ui_artifact/main) opens on the artifact named here ("lianjinlu",
    /// "jubaopen", "fantianyin"), set by the bag before it loads the window.
    /// </summary>
    public static class Artifact
    {
        public static string initArtifact;
    }
}
