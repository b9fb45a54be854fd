using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The warcraft dice window opened from Lua: shows the dice the player has and the base chip
    /// a point is worth.
    /// </summary>
    public class WarcraftDiceSetData : MonoBehaviour
    {
        public Text labDiceNum;
        public Text labBaseChip;

        public void Init(int diceNum, int baseChip)
        {
            labDiceNum.text = diceNum.ToString();
            labBaseChip.text = Utils.AbbrWan(baseChip);
        }
    }
}
