using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Game overlay of the Nian monster (big boss): the title while it is coming and out, its HP
    /// bar while it fights, and the result tips when it ends.
    /// </summary>
    public class BigMonsterView : MonoBehaviour
    {
        private GameObject title;
        private GameObject hpBar;

        void OnEnable()
        {
            EventCenter.Listen("big_monster_ready", OnEventTitle);
            EventCenter.Listen("big_monster_start", OnEventTitle);
            EventCenter.Listen("big_monster_hp", OnEventHp);
            EventCenter.Listen("big_monster_sync_hp", OnEventSyncHp);
            EventCenter.Listen("big_monster_del_title", OnEventDelTitle);
            EventCenter.Listen("big_monster_del_hp", OnEventDelHp);
            EventCenter.Listen("big_monster_tips", OnEventTips);
        }

        void OnDisable()
        {
            EventCenter.Ignore("big_monster_ready", OnEventTitle);
            EventCenter.Ignore("big_monster_start", OnEventTitle);
            EventCenter.Ignore("big_monster_hp", OnEventHp);
            EventCenter.Ignore("big_monster_sync_hp", OnEventSyncHp);
            EventCenter.Ignore("big_monster_del_title", OnEventDelTitle);
            EventCenter.Ignore("big_monster_del_hp", OnEventDelHp);
            EventCenter.Ignore("big_monster_tips", OnEventTips);
        }

        void OnEventTitle(object[] arr)
        {
            if (title == null)
                title = Asset.LoadPrefab(transform, "ui_big_monster", "big_monster_title", true);
        }

        void OnEventHp(object[] arr)
        {
            if (hpBar == null)
                hpBar = Asset.LoadPrefab(transform, "ui_big_monster", "big_monster_hp", true);
        }

        /// <summary>
        /// Payload: the HP left.
        /// </summary>
        void OnEventSyncHp(object[] arr)
        {
            OnEventHp(arr);
            if (hpBar != null)
                hpBar.transform.Find("hp").GetComponent<Text>().text = arr[0].ToString();
        }

        void OnEventDelTitle(object[] arr)
        {
            if (title != null)
                Destroy(title);
            title = null;
        }

        void OnEventDelHp(object[] arr)
        {
            if (hpBar != null)
                Destroy(hpBar);
            hpBar = null;
        }

        /// <summary>
        /// Payload: tip kind (2 escaped, 3 killed), ranking, own damage, start and end dates.
        /// </summary>
        void OnEventTips(object[] arr)
        {
            GameObject tips = UIPopup.Load("ui_big_monster", "big_monster_tips_" + arr[0], true);
            if (tips != null)
                tips.transform.Find("damage").GetComponent<Text>().text = arr[2] != null ? arr[2].ToString() : "0";
        }
    }
}
