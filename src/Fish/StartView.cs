/*
 * Adjusts the start screen. On Start it hides btnCustomer when Global.disableCSButton is set, and
 * on each enable it shows otherBtn only when Global.userList holds more than one account.
 */
using UnityEngine;
using Fish;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ICSharpCode.SharpZipLib;
using DG.Tweening;
using MotionFramework.Resource;
using Debugger;
using MotionFramework;
using UnityEngine.UI;

namespace Fish
{
    public class StartView : MonoBehaviour
    {
        public GameObject otherBtn;
        void Start()
        {
            if (Global.disableCSButton)
            {
                GameObject csButton = GameObject.Find("btnCustomer");
                if (csButton != null) {
                    csButton.SetActive(false);
                }
            }
        }

        void OnEnable() {
            otherBtn.SetActive(Global.userList != null && Global.userList.Count > 1);
        }

        void Update()
        {
        }
    }
}
