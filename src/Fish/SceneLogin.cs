/*
 * Sets up the login scene by opening the login popup, playing lobby music, releasing shop data and
 * reporting entry; on destroy it releases lobby notices and resets game sound data.
 */
using UnityEngine;

namespace Fish
{
    public class SceneLogin : MonoBehaviour
    {
        public static string SCENE_LOGIN = "login";

        void Start()
        {
            Global.currentScene = SCENE_LOGIN;
            UI.canvas = this.transform;
            UIPopup.Load("ui_login", "login", true);
            Audio.PlayMusic("bg_lobby", false, null);
            ShopData.inst.Release();
            BI.Inst.ReportBi(120002);//进入登录界面
        }

        private void OnDestroy()
        {
            LobbyPopNotice.inst.Release();
            GameSound.inst.ReSetData();
        }
    }
}
