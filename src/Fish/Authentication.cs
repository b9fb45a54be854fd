using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The login scene's anti-addiction notice (ui_login/authentication): shows why the game
    /// cannot go on for this account; closing it leaves the player on the login screen.
    /// </summary>
    public class Authentication : MonoBehaviour
    {
        public Text content;

        public string tips
        {
            get { return content.text; }
            set { content.text = value; }
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }
    }
}
