using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Game overlay for the local player's level-up ("lvup_old": level, chip, diamond, items):
    /// a level-up popup with the new level and the gold and diamonds won.
    /// </summary>
    public class LevelUpView : MonoBehaviour
    {
        void OnEnable()
        {
            EventCenter.Listen("lvup_old", OnEventLevelUp);
        }

        void OnDisable()
        {
            EventCenter.Ignore("lvup_old", OnEventLevelUp);
        }

        void OnEventLevelUp(object[] arr)
        {
            GameObject popup = UIPopup.Load("ui_game", "level_up", true);
            if (popup == null)
                return;
            popup.transform.Find("level").GetComponent<Text>().text = arr[0].ToString();
            popup.transform.Find("chip").GetComponent<Text>().text = Utils.GetGainNumberString((int)arr[1]);
            popup.transform.Find("diamond").GetComponent<Text>().text = Utils.GetGainNumberString((int)arr[2]);
        }
    }
}
