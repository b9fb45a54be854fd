using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The warcraft free-coin roulette window opened from Lua: shows the spins the player has and
    /// the base chip the roulette multiplies.
    /// </summary>
    public class WarcraftFreeCoinRouletteSetData : MonoBehaviour
    {
        public Text labSpinNum;
        public Text labBaseChip;

        public void InitData(int diceNum, int baseChip)
        {
            labSpinNum.text = diceNum.ToString();
            labBaseChip.text = Utils.AbbrWan(baseChip);
        }
    }
}
