using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The group of login buttons on the login view. LoginUI hides it while an SDK login is
    /// under way, so repeated taps cannot start several logins, and shows it again afterwards.
    /// The auto button shows only when the settings name an auto login type.
    /// </summary>
    public class LoginButtons : MonoBehaviour
    {
        public GameObject btnAuto;

        void Awake()
        {
            btnAuto.SetActive(!string.IsNullOrEmpty(Global.loginTypeAuto));
        }

        public void HideLoginButtons()
        {
            gameObject.SetActive(false);
        }

        public void ShowLoginButtons()
        {
            gameObject.SetActive(true);
        }
    }
}
