/*
 * Shows queued "+N" gains one after another on this Text using its Animator. AddNum queues a
 * number with its callback and schedules DelayExe when nothing is playing or pending. DelayExe
 * starts PlayAnim once the object is active, and PlayAnim drains the queue. The Animator's enabled
 * flag acts as the "playing" flag.
 */
using Fish;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class PearlAddNum : MonoBehaviour
    {
        private Text _txt;
        private Animator _anim;

        class AddAction
        {
            public int num;
            public Action action;
            public AddAction(int num, Action action)
            {
                this.num = num;
                this.action = action;
            }
        }

        private List<AddAction> listAdd = new List<AddAction>();

        // Use this for initialization
        void Start ()
        {
            _txt = transform.GetComponent<Text>();
            _anim = transform.GetComponent<Animator>();
        }

        public void Clear()
        {
            _txt.text = "";
            listAdd.Clear();
        }

        public void AddNum(int num, Action action)
        {
            if (_txt == null)
            {
                _txt = transform.GetComponent<Text>();
            }
            if (_anim == null)
            {
                _anim = transform.GetComponent<Animator>();
            }
            // A zero or negative number clears the label and queues nothing.
            if (num <= 0)
            {
                _txt.text = "";
                return;
            }
            listAdd.Add(new AddAction(num, action));
            // While playback runs, adds are only queued, and the running PlayAnim picks them up.
            if (!_anim.enabled && !IsInvoking("DelayExe"))
            {
                Invoke("DelayExe", 0.02f);
            }
        }

        void DelayExe()
        {
            // A coroutine cannot start on an inactive object, so this retries every 0.02 seconds
            // until the object is active.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(PlayAnim());
            }
            else
            {
                Invoke("DelayExe", 0.02f);
            }
        }

        System.Collections.IEnumerator PlayAnim()
        {
            while (listAdd.Count > 0)
            {
                _anim.enabled = true;
                AddAction aa = listAdd[0];
                _txt.text = "+" + aa.num;
                listAdd.RemoveAt(0);
                // Each callback runs when its number appears, so it must not be null.
                aa.action();
                _anim.Play("pearl_add_num");
                yield return new WaitForSeconds(0.83f);
            }
            // Entries added during this 1.2-second wait are played by the nested PlayAnim.
            // Otherwise the label is cleared and the Animator disabled, which lets AddNum schedule
            // a new run.
            yield return new WaitForSeconds(1.2f);
            if (listAdd.Count > 0)
            {
                yield return PlayAnim();
            } 
            else
            {
                _txt.text = "";
                _anim.enabled = false;
            }
        }

        // Update is called once per frame
        void Update () {
            
        }
    }
}
