using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The lobby's "more" menu. Its buttons are children of list named like the server's menu
    /// entries ("btn_help", "btn_code", ...); only the listed ones show, in the server's order.
    /// </summary>
    public class LobbyMenu : MonoBehaviour
    {
        public static List<string> menuLists = new List<string>();

        public Transform list;

        public void InitList()
        {
            for (int i = 0; i < list.childCount; i++)
            {
                Transform btn = list.GetChild(i);
                btn.gameObject.SetActive(menuLists.Contains(btn.name));
            }
            for (int i = 0; i < menuLists.Count; i++)
            {
                Transform btn = list.Find(menuLists[i]);
                if (btn != null)
                    btn.SetSiblingIndex(i);
            }
        }

        public void ShowMenu(bool show)
        {
            list.gameObject.SetActive(show);
        }

        // The lobby's entries to the social windows.

        public void OnBtnMail()
        {
            EventCenter.Trigger("popup_mail_view");
        }

        public void OnBtnNotice()
        {
            UIPopup.Load("ui_lobby", "notice", true);
        }

        public void OnBtnCode()
        {
            UIPopup.Load("ui_lobby", "code", true);
        }

        public void OnBtnSign()
        {
            NetSender.SignInInfo();
        }

        public void OnBtnTask()
        {
            UIPopup.Load("ui_lobby", "daily_task", true);
        }

        /// <summary>Customer service (the VIP service from VIP 3), as the lobby's help dock.</summary>
        public void OnBtnHelp()
        {
            LuaUtils.GotoVIP();
        }
    }
}
