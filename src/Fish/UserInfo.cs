using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The profile window (ui_lobby/user_info, LobbyUI.OnBtnHead): name, id, VIP, sex and head.
    /// Renaming, the sex and the head go to the server as user setName/setSex/setPurl; Handler
    /// turns the replies into Me and the user_chg_* events (a refused name shows its reason).
    /// </summary>
    public class UserInfo : WindowBase
    {
        public Image head;
        public TextMeshProUGUI textName;
        public TextMeshProUGUI textId;
        public TextMeshProUGUI textVip;
        public TMP_InputField inputName;
        public GameObject freeTip;
        public GameObject maleOn;
        public GameObject femaleOn;

        void OnEnable()
        {
            EventCenter.Listen("user_chg_name", OnEvtChange);
            EventCenter.Listen("user_chg_sex", OnEvtChange);
            EventCenter.Listen("user_chg_purl", OnEvtChange);
            EventCenter.Listen("user_free_chg_name", OnEvtFreeName);
        }

        void OnDisable()
        {
            EventCenter.Ignore("user_chg_name", OnEvtChange);
            EventCenter.Ignore("user_chg_sex", OnEvtChange);
            EventCenter.Ignore("user_chg_purl", OnEvtChange);
            EventCenter.Ignore("user_free_chg_name", OnEvtFreeName);
        }

        void Start()
        {
            freeTip.SetActive(false);
            Refresh();
            NetSender.SendFishMsg("user", "freeSetName");
        }

        void Refresh()
        {
            textName.text = Me.name;
            textId.text = Me.userId.ToString();
            textVip.text = Me.vipLevel.ToString();
            maleOn.SetActive(Me.sex == 1);
            femaleOn.SetActive(Me.sex == 2);
            Utils.SetHeadSprite(Me.headUrl, head);
        }

        void OnEvtChange(object[] arr)
        {
            inputName.text = "";
            Refresh();
        }

        /// <summary>Code 0: the next rename is free.</summary>
        void OnEvtFreeName(object[] arr)
        {
            freeTip.SetActive((int)arr[0] == 0);
        }

        public void OnBtnRename()
        {
            NetSender.SendFishMsg("user", "setName", "name", inputName.text);
        }

        /// <summary>1 male, 2 female.</summary>
        public void OnBtnSex(int sex)
        {
            if (sex != Me.sex)
                NetSender.SendFishMsg("user", "setSex", "sex", sex);
        }

        public void OnBtnHead(string purl)
        {
            NetSender.SendFishMsg("user", "setPurl", "purl", purl);
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
