/*
 * Lists mails and shows one in detail. Start hides the template and the detail panel and requests
 * mail info. Each "mail_update" event replaces the list, hides all rows, then reuses or creates a
 * row per mail id and redraws the detail for the selected id. Reading and receiving only send
 * requests; the window itself changes only on the next update event.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The mail window (ui_lobby/mail, opened by "popup_mail_view"): the list of mails, one row a
    /// mail ("mail_&lt;id&gt;", marked new while unread and with a gift while its attachment waits).
    /// Choosing a row shows the mail and marks it read; the receive button claims its attachment.
    /// Mail.SetMailData hands each list to the window ("mail_update").
    /// </summary>
    public class MailView : WindowBase
    {
        public Transform list;
        public GameObject itemTemplate;
        public GameObject empty;
        public GameObject detail;
        public TextMeshProUGUI textContent;
        public TextMeshProUGUI textAttachment;
        public Button btnReceive;

        readonly Dictionary<int, GameObject> rows = new Dictionary<int, GameObject>();
        List<MsgMail.Msgs> mails = new List<MsgMail.Msgs>();
        /// <summary>
        /// Holds the id of the mail shown in detail. It is 0 until a row is chosen, and if the
        /// selected mail leaves the list the panel is hidden.
        /// </summary>
        int selectedId;

        void OnEnable()
        {
            EventCenter.Listen("mail_update", OnEvtMailUpdate);
        }

        void OnDisable()
        {
            EventCenter.Ignore("mail_update", OnEvtMailUpdate);
        }

        void Start()
        {
            itemTemplate.SetActive(false);
            detail.SetActive(false);
            NetSender.RequestMailInfo();
        }

        void OnEvtMailUpdate(object[] arr)
        {
            mails = ((MsgMail)arr[0]).msgs;
            foreach (GameObject row in rows.Values)
                row.SetActive(false);
            foreach (MsgMail.Msgs mail in mails)
            {
                if (!rows.TryGetValue(mail.id, out GameObject row))
                {
                    row = Instantiate(itemTemplate, list);
                    row.name = "mail_" + mail.id;
                    // The lambda captures this copy of the id, so each row's button keeps
                    // selecting its own mail. The listener is added once, when the row is created.
                    int id = mail.id;
                    row.GetComponent<Button>().onClick.AddListener(() => OnSelect(id));
                    rows[mail.id] = row;
                }
                row.SetActive(true);
                row.transform.Find("from").GetComponent<TextMeshProUGUI>().text = mail.from;
                row.transform.Find("time").GetComponent<TextMeshProUGUI>().text = mail.time;
                row.transform.Find("new").gameObject.SetActive(mail.isRead != 1);
                row.transform.Find("gift").gameObject.SetActive(CanReceive(mail));
            }
            empty.SetActive(mails.Count == 0);
            ShowDetail();
        }

        static bool CanReceive(MsgMail.Msgs mail)
        {
            // A mail offers a gift only when its attachment map has the "attachment" entry and
            // isReceived is not 1.
            return mail.attachment.ContainsKey("attachment") && mail.isReceived != 1;
        }

        MsgMail.Msgs Selected()
        {
            // Searches the current list in order and returns null when the selected id is no
            // longer in it.
            return mails.Find(m => m.id == selectedId);
        }

        void ShowDetail()
        {
            MsgMail.Msgs mail = Selected();
            detail.SetActive(mail != null);
            if (mail == null)
                return;
            textContent.text = mail.text;
            var items = new List<MsgGiftItem>();
            // Each asset id is mapped through Config.GetItemId. A mail without the entry gives an
            // empty list for the reward text.
            if (mail.attachment.TryGetValue("attachment", out MsgMail.Msgs.Attachment att))
                foreach (MsgMail.Msgs.Attachment.Assets asset in att.assets)
                    items.Add(new MsgGiftItem(Config.GetItemId(asset.itemId), asset.count, 0));
            textAttachment.text = SignIn.RewardText(items);
            btnReceive.gameObject.SetActive(CanReceive(mail));
        }

        void OnSelect(int id)
        {
            selectedId = id;
            ShowDetail();
            // The read request goes out only for unread mails, so choosing a read mail again sends
            // nothing.
            if (Selected().isRead != 1)
                NetSender.SendFishMsg("message", "read", "msgId", id);
        }

        public void OnBtnReceive()
        {
            NetSender.SendFishMsg("message", "receive", "msgId", selectedId);
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
