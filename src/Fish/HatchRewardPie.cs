/*
 * Plays a coin burst: 50 coins pop out from ptFrom to points scattered around twenty jittered
 * anchors, hang for a second, then fly to ptTo and remove themselves. The serialized coin serves
 * as the first coin and is cloned for the rest, with each clone placed behind the earlier ones.
 * The whole object destroys itself after 6 s plus goldDelayTime.
 */
using System;
using UnityEngine;

namespace Fish
{
    public class HatchRewardPie : MonoBehaviour
    {
        private void Start()
        {
            var array = new Vector2[]
            {
                new Vector2(-103f, 168f),
                new Vector2(-2f, 184f),
                new Vector2(103f, 146f),
                new Vector2(-68f, 122f),
                new Vector2(36f, 123f),
                new Vector2(-149f, 69f),
                new Vector2(-87f, 41f),
                new Vector2(6f, 67f),
                new Vector2(149f, 87f),
                new Vector2(-166f, -26f),
                new Vector2(-105f, -25f),
                new Vector2(-39f, -2f),
                new Vector2(28f, 36f),
                new Vector2(100f, 27f),
                new Vector2(146f, 3f),
                new Vector2(-122f, -111f),
                new Vector2(16f, -60f),
                new Vector2(125f, -69f),
                new Vector2(-29f, -127f),
                new Vector2(59f, -142f)
            };
            for (var i = 0; i < 20; i++)
            {
                // Anchors are offsets from ptFrom, each jittered by up to 20 units per axis once
                // per burst.
                array[i] += ptFrom;
                array[i].x += UnityEngine.Random.Range(-20f, 20f);
                array[i].y += UnityEngine.Random.Range(-20f, 20f);
            }
            const float num = 0f;
            for (var j = 0; j < 50; j++)
            {
                var gameObject = Copy(j);
                gameObject.transform.localPosition = Vector3.zero;
                // Coins cycle through the 20 anchors, so anchors 0 to 9 get three coins and
                // anchors 10 to 19 get two, each with a further int offset from -50 to 49.
                var num2 = j % 20;
                var vector = array[num2] + new Vector2((float)UnityEngine.Random.Range(-50, 50), (float)UnityEngine.Random.Range(-50, 50));
                gameObject.SetActive(false);
                gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                // Coins start 0.02 s apart, so the last starts at 0.98 s. Each one scales to 115
                // and settles at 90 while moving out over 0.25 s, waits 1 s, then flies 0.2 s to
                // ptTo, ending about 2.43 s in, well before the 6 s destroy.
                gameObject.RunAction(GAction.Sequence(GAction.DelayTime(0.02f * j), GAction.Show(), GAction.Spawn(GAction.Sequence(GAction.ScaleTo(0.2f, 115f, 115f, 115f), GAction.ScaleTo(0.05f, 90f, 90f, 90f)), GAction.MoveTo(0.25f, vector).Ease(EaseType.QuadIn)), GAction.DelayTime(1f), GAction.MoveTo(0.2f, ptTo).Ease(EaseType.QuadIn), GAction.RemoveSelf()));
            }
            Destroy(base.gameObject, 6f + num + goldDelayTime);
        }

        private GameObject Copy(int index)
        {
            var result = coin;
            if (index > 0)
            {
                result = Instantiate(coin, base.transform);
                // SetSiblingIndex(0) draws each new clone beneath all earlier coins.
                result.transform.SetSiblingIndex(0);
            }
            return result;
        }

        public GameObject coin;

        public Vector2 ptFrom;

        public Vector2 ptTo;

        public float goldDelayTime;

        public int evtId;

        public float runDelayTime = 1f;
    }
}
