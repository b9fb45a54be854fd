/*
 * Drives a shared tooltip panel from the activity_tips_show and activity_tips_hide events.
 * DelayExe handles each show request at the end of the frame. It hides the panel when the same
 * object is clicked again, and otherwise places and fills it. When the request sets isClickClose,
 * hide events are ignored and the next left mouse press closes the panel in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace Fish
{
    public class ActivityClickTips : MonoBehaviour {

        public GameObject view;     // 面板
        public Text title;          // 标题
        public Text desc;           // 描述

        void OnEnable()
        {
            EventCenter.Listen("activity_tips_show", OnEvtShow);
            EventCenter.Listen("activity_tips_hide", OnEvtHide);
        }

        void OnDisable()
        {
            EventCenter.Ignore("activity_tips_show", OnEvtShow);
            EventCenter.Ignore("activity_tips_hide", OnEvtHide);
        }

        /// <summary>
        /// Payload order is position, title, description, click-to-close flag, clicked object name,
        /// then keep-own-z flag.
        /// </summary>
        void OnEvtShow(params object[] arr)
        {
            StartCoroutine(DelayExe(arr));
        }

        private string lastClickObjName = "";
        private bool isClickClose = false;

        void OnEvtHide(params object[] arr)
        {
            if (isClickClose)
                return;
            view.SetActive(false);
        }

        void Update()
        {
            if(Input.GetMouseButtonDown(0) && isClickClose) {
                view.SetActive(false);
            }
        }

        System.Collections.IEnumerator DelayExe(params object[] arr)
        {
            // Running after every Update of the frame stops the mouse-press hide in Update from
            // undoing a panel shown this frame.
            yield return new WaitForEndOfFrame();

            //点击了同一个对象   
            if (arr.Length >= 5 && String.Equals((string)arr[4], lastClickObjName))
            {
                view.SetActive(false);
                // Because the name is reset, a third click on the same object shows the panel
                // again.
                lastClickObjName = "-1";
                yield break;
            }

            view.SetActive(true);
            lastClickObjName = (string)arr[4];

            // With the sixth argument true, a position of (3, 4, 90) and an own z of 0 place the
            // panel at (3, 4, 0).
            if (arr.Length >= 6 && (bool)arr[5])
            {
                Vector3 pos = (Vector3)arr[0];
                view.transform.position = new Vector3(pos.x, pos.y, this.transform.position.z);
            }
            else
            {
                view.transform.position = (Vector3)arr[0];
            }

            title.text = (string)arr[1];
            desc.text = (string)arr[2];
            if (arr.Length >= 4)
            {
                isClickClose = (bool)arr[3];
            }
            else
            {
                isClickClose = false;
            }
        }
    }
}
