/*
 * Suggestion form that caps the input at 50 characters and shows a live n/50 counter. On submit it
 * sends the ticked toggle positions and the text to the server as a five_star_praise of type 2.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class RatingSuggest : WindowBase
    {
        public Toggle[] toggles;
        public TMPro.TMP_InputField suggest;
        public TMPro.TextMeshProUGUI count;

        void Start()
        {
            suggest.onValueChanged.AddListener(OnInput);
        }

        void OnInput(string content)
        {
            if(content.Length > 50)
            {
                // Longer input is cut back to its first 50 characters, so the counter never passes
                // 50.
                suggest.text = content.Substring(0, 50);
            }
            count.text = string.Format("{0}/50", suggest.text.Length);
        }

        public void OnBtnSubmit()
        {
            List<int> index = new List<int>();
            // Collects zero-based positions; for example, ticking the first and third toggles
            // sends [0, 2].
            for (int i=0, c=toggles.Length; i<c; ++i)
            {
                if (toggles[i].isOn)
                {
                    index.Add(i);
                }
            }
            Rating.showMessageBox = true;

            NetSender.JObjectWrapper msg = NetSender.WrapFishMsg("game", "five_star_praise");
            msg.SetParam("type", 2);
            msg.SetParam("index", index.ToArray());
            msg.SetParam("suggestion", suggest.text);
            NetCenter.Send(msg.jobj);

            CloseWindow();
        }
    }
}
