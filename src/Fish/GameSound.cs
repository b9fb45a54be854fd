/*
 * Singleton of five sound flags, all false by default; ReSetData turns every one back to false.
 */
using UnityEngine;

namespace Fish
{
    public class GameSound {
        public static GameSound inst = new GameSound();

        public bool playGiftSound;

        public bool playFirstChargeSound;

        public bool playNoticeSound;

        public bool playSigninSound;

        public bool playThemeActivitySound;

        public void ReSetData()
        {
            playGiftSound = false;
            playFirstChargeSound = false;
            playNoticeSound = false;
            playSigninSound = false;
            playThemeActivitySound = false;
        }
    }
}
