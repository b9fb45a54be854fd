using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A ranking place: ranks 1 to 3 show their medal, the others the number.
    /// </summary>
    public class ActivityRank : MonoBehaviour
    {
        public Image medal;
        public Text rank;

        public void SetRank(int value)
        {
            bool top = value >= 1 && value <= 3;
            medal.gameObject.SetActive(top);
            rank.gameObject.SetActive(!top);
            if (top)
                medal.sprite = Asset.LoadSprite("atlas_common", "common_medal_" + value);
            else
                rank.text = value.ToString();
        }
    }
}
