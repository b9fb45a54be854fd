/*
 * Tips panel that removes itself unless the player has entered a room and has weapon id 2127 or
 * above, and it has never been shown. PlayerPrefs keeps that across runs, and the static flag
 * keeps it within a run.
 */
using UnityEngine;
namespace Fish
{
    public class LobbyModeTips : MonoBehaviour
    {
        //进入过房间吧？
        public static bool enteredRoom;
        static bool showed = false;

        void Start()
        {
            if (showed || Me.weaponId < 2127 || enteredRoom == false)
            {
                Destroy(gameObject);
            }
            else
            {
                if (PlayerPrefs.GetInt("lobby_mode_tips_showed", 0) == 1)
                {
                    showed = true;
                    Destroy(gameObject);
                }
                else
                {
                    PlayerPrefs.SetInt("lobby_mode_tips_showed", 1);
                    showed = true;
                }
            }
        }

        public void OnBtnOk()
        {
            Destroy(gameObject);
        }
    }
}
