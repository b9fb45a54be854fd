using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The loading screen: a background (one child of bg per name), a progress bar and a tip.
    /// Sync downloads resource groups with the bar showing the progress, retrying every 0.5 s
    /// until they are all there.
    /// </summary>
    public class Loading : MonoBehaviour
    {
        /// <summary>The tip shown last, so the next screen can go on showing it.</summary>
        public static string tips = "";

        public GameObject bg;
        public Image progress;
        public TextMeshProUGUI tips2;

        /// <summary>
        /// Shows the background bgName and a random tip of the group tipsGroup (default: bgName)
        /// from config/loading_tips ("group&lt;TAB&gt;tip" lines).
        /// </summary>
        public void LoadBg(string bgName, string tipsGroup = null)
        {
            var chosen = bgName == null ? null : bg.transform.Find(bgName);
            foreach (Transform t in bg.transform) t.gameObject.SetActive(t == chosen);
            tips = PickTip(tipsGroup ?? bgName);
            tips2.text = tips;
        }

        public void FinishLoading()
        {
            progress.fillAmount = 1f;
        }

        public void Sync(Action done, params string[] groups)
        {
            StartCoroutine(SyncGroups(done, groups));
        }

        IEnumerator SyncGroups(Action done, string[] groups)
        {
            while (true)
            {
                bool? ok = null;
                progress.fillAmount = 0f;
                Res.SyncGroups(p => { if (progress != null) progress.fillAmount = p; }, s => ok = s, groups);
                while (ok == null) yield return null;
                if (ok.Value) break;
                Debug.LogWarningFormat("Loading: sync of {0} failed, retrying", string.Join(",", groups));
                yield return new WaitForSeconds(0.5f);
            }
            FinishLoading();
            done?.Invoke();
        }

        static string PickTip(string group)
        {
            string text = Asset.LoadText("loading_tips");
            if (text == null) return tips;
            var list = new List<string>();
            foreach (var line in text.Replace("\r", "").Split('\n'))
            {
                var cols = line.Split('\t');
                if (cols.Length >= 2 && cols[0] == group) list.Add(cols[1]);
            }
            return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)] : tips;
        }
    }
}
