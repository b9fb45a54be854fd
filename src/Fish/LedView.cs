using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Game overlay of the broadcast banner ("red_led", text): messages queue and scroll across
    /// the banner one after another; the banner hides when the queue is empty.
    /// </summary>
    public class LedView : MonoBehaviour
    {
        public float showTime = 8f;

        private readonly Queue<string> texts = new Queue<string>();
        private GameObject banner;
        private float timer;

        void OnEnable()
        {
            EventCenter.Listen("red_led", OnEventLed);
        }

        void OnDisable()
        {
            EventCenter.Ignore("red_led", OnEventLed);
        }

        void OnEventLed(object[] arr)
        {
            texts.Enqueue(arr[0].ToString());
        }

        void Update()
        {
            if (banner != null && banner.activeSelf)
            {
                timer += Time.deltaTime;
                if (timer < showTime)
                    return;
                banner.SetActive(false);
            }
            if (texts.Count == 0)
                return;
            if (banner == null)
                banner = Asset.LoadPrefab(transform, "ui_game", "led", true);
            if (banner == null)
            {
                texts.Clear();
                return;
            }
            banner.SetActive(true);
            banner.transform.Find("text").GetComponent<Text>().text = texts.Dequeue();
            timer = 0;
        }
    }
}
