using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay of the new-player guide: shows the prompt of the current guide mission
    /// (GuideManager.guideStepId) and replaces it when the mission changes; none at step 0.
    /// </summary>
    public class PlayerGuide : MonoBehaviour
    {
        private int shownStep;
        private GameObject prompt;

        void Update()
        {
            int step = GuideManager.inst.guideStepId;
            if (step == shownStep)
                return;
            shownStep = step;
            if (prompt != null)
                Destroy(prompt);
            prompt = step > 0 ? Asset.LoadPrefab(transform, "ui_guide", "guide_step_" + step, false) : null;
        }
    }
}
