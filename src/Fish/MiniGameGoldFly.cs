/*
 * Plays a burst of ten gold coins that hop from ptFrom along short random paths, then fly to
 * desPos, with a sound on each arrival. Fields must be set before the object becomes active,
 * because Start reads them and builds every coin's action sequence at once.
 */
using UnityEngine;

namespace Fish{
    public class MiniGameGoldFly : MonoBehaviour
    {
        public GameObject coin;
        public Vector2 ptFrom;
        public Vector2 ptTo;
        public Transform tPrarent;
        #region myAddReFly
        public Vector2 desPos;
        public float goldDelayTime = 1;

        #endregion
        // Start is called before the first frame update
        void Start()
        {
            
            int num = 10;
            float delay = 1;
            // A child named coin is the template; the first coin is the template itself, and the
            // other nine are copies placed under tPrarent.
            coin = transform.Find("coin").gameObject;
            for (int i = 0; i < num; i++)
            {
                GameObject bb = Copy(i);
                bb.SetActive(false);

                float temp = Vector2.Distance(ptFrom, ptTo) / 600f;
                if(temp > delay)
                {
                    delay = temp;
                }

                bb.transform.localPosition = ptFrom;

                Vector2[] pts = _RandPts(ptFrom, Random.Range(-1f,1f));
                // Coins appear 0.04 s apart starting at 0.75 s. Each one hops five times over
                // 13/30 s, pauses 0.3 s, then flies 0.4 s to desPos. The last coin (i = 9) lands
                // at about 2.24 s, before the 3.5 s destroy below.
                bb.RunAction(GAction.Sequence(
                    GAction.DelayTime(0.75f+1.2f*i/30f),
                    GAction.Show(),
                    GAction.Sequence(
                        GAction.MoveTo(2 / 30f, pts[0]),
                        GAction.MoveTo(1 / 30f, pts[1]),
                        GAction.MoveTo(3 / 30f, pts[2]),
                        GAction.MoveTo(2 / 30f, pts[3]),
                        GAction.MoveTo(5 / 30f, pts[4]).Ease(EaseType.ExpoIn),
                        GAction.DelayTime(0.3f),
                        GAction.MoveTo(0.4f, desPos),
                        GAction.CallFunc(() =>
                        {
                        	Audio.PlayEffect("gold_fly");
                        }),
                        GAction.DelayTime(0.01f)
                    ),
                    GAction.RemoveSelf())
                );
            }
            // Destroys this object along with the template coin; the copies live under tPrarent
            // and remove themselves.
            Destroy(this.gameObject, 3.5f);
        }

        private GameObject Copy(int index)
        {
            GameObject result = coin;
            if (index > 0)
            {
                result = Instantiate(coin, tPrarent);
                // Sibling index 0 draws each copy behind its siblings.
                result.transform.SetSiblingIndex(0);
            }
            return result;
        }

        private Vector2[] _RandPts(Vector2 pos, float r0)
        {
            // The sign of r0 sets the horizontal drift: positive drifts right, while zero or
            // negative drifts left.
            int mag = (r0 > 0) ? 1 : -1;

            Random.Range(0f, 1f);
            Random.Range(0f, 1f);

            // Five hops go down 50, 40 and 30, then up 30 and 50, each drifting sideways in one
            // direction by a random amount before _RandPos adds jitter.
            Vector2 p1 = new Vector2(pos.x + mag * Random.Range(0F, 1F) *10 , pos.y - 50);
            Vector2 p2 = new Vector2(p1.x + mag * 40 * Random.Range(0F, 1F), p1.y - 40);
            Vector2 p3 = new Vector2(p2.x + mag * 30 * Random.Range(0F, 1F), p2.y - 30);
            Vector2 p4 = new Vector2(p3.x + mag * 20 * Random.Range(0F, 1F), p3.y + 30);
            Vector2 p5 = new Vector2(p4.x + mag * 10 * Random.Range(0F, 1F), p4.y + 50);

            _RandPos(ref p1, 0, 20);
            _RandPos(ref p2, 10, 20);
            _RandPos(ref p3, 10, 20);
            _RandPos(ref p4, 10, 20);
            _RandPos(ref p5, 20, 20);

            Vector2[] result = new Vector2[] { p1, p2, p3, p4, p5 };
            return result;
        }

        private void _RandPos(ref Vector2 pos, float x, float y)
        {
            // Adds uniform jitter of up to ±x horizontally and ±y vertically.
            pos.x += Random.Range(-x, x);
            pos.y += Random.Range(-y, y);
        }
    }
}
