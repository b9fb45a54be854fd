/*
 * Shows a remaining-time value, and SetData writes only the whole number it is given.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ArenaNearlyEnd : MonoBehaviour {
        
        public Text textMinute;					//剩余时间 分，秒

        public void SetData(int minute) {
            textMinute.text = "" + minute;
        }
    }
}
