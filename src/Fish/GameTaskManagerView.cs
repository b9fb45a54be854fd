using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Game overlay of the time-limited table tasks ("arena_task": tlmt_task_ready / start /
    /// finish): the task panel appears when a task is ready, counts down while it runs and
    /// shows the score when it finishes.
    /// </summary>
    public class GameTaskManagerView : MonoBehaviour
    {
        private GameObject panel;
        private float timeLeft;

        void OnEnable()
        {
            EventCenter.Listen("arena_task", OnEventTask);
        }

        void OnDisable()
        {
            EventCenter.Ignore("arena_task", OnEventTask);
        }

        void OnEventTask(object[] arr)
        {
            MsgArenaTlmtTask task = (MsgArenaTlmtTask)arr[0];
            if (panel == null)
                panel = Asset.LoadPrefab(transform, "ui_game", "task_panel", true);
            if (panel == null)
                return;
            panel.transform.Find("task").GetComponent<Text>().text = Config.Str("string_task_" + task.taskId);
            switch (task.action)
            {
                case "tlmt_task_start":
                    timeLeft = task.timeLong;
                    break;
                case "tlmt_task_finish":
                    timeLeft = 0;
                    panel.transform.Find("score").GetComponent<Text>().text = task.score.ToString();
                    Destroy(panel, 3f);
                    panel = null;
                    break;
            }
        }

        void Update()
        {
            if (panel == null || timeLeft <= 0)
                return;
            timeLeft -= Time.deltaTime;
            panel.transform.Find("time").GetComponent<Text>().text = Mathf.CeilToInt(Mathf.Max(timeLeft, 0)).ToString();
        }
    }
}
