using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A red dot on a button: shown while GameNotify has a notice for dotName. It follows the
    /// "game_notify" event while enabled.
    /// </summary>
    public class GameRedDot : MonoBehaviour
    {
        public GameObject dot;
        public string dotName;

        void OnEnable()
        {
            ListenNotify();
            SetDotVisibleDefault();
        }

        void OnDisable()
        {
            IgnoreNotify();
        }

        public void SetDotName(string name)
        {
            dotName = name;
            SetDotVisibleDefault();
        }

        public void ListenNotify()
        {
            EventCenter.Listen("game_notify", OnEvtGameNotify);
        }

        public void IgnoreNotify()
        {
            EventCenter.Ignore("game_notify", OnEvtGameNotify);
        }

        void OnEvtGameNotify(object[] arr)
        {
            SetDotVisibleDefault();
        }

        public void SetDotVisible(bool visible)
        {
            if (dot != null)
                dot.SetActive(visible);
        }

        /// <summary>Shows the dot as GameNotify says for dotName (hidden without a name).</summary>
        public void SetDotVisibleDefault()
        {
            SetDotVisible(!string.IsNullOrEmpty(dotName) && GameNotify.Inst.GetNotify(dotName));
        }
    }
}
