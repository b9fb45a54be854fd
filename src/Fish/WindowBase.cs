using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Base of the popup windows. On Awake the window registers CloseWindow with the back key and
    /// pops its anchor (the panel) in; CloseWindow pops it out and destroys the window.
    /// </summary>
    public class WindowBase : MonoBehaviour
    {
        public GameObject anchor;

        /// <summary>Set once CloseWindow ran: the window goes because it was closed, not because
        /// its scene unloads.</summary>
        protected bool closing;

        void Awake()
        {
            BackKey.AddBackKey(CloseWindow);
            if (anchor != null)
            {
                anchor.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                anchor.RunAction(GAction.Sequence(
                    GAction.ScaleTo(0.8f / 6f, 1.1f, 1.1f, 1f).Ease(EaseType.QuadOut),
                    GAction.ScaleTo(1f / 6f, 1f, 1f, 1f).Ease(EaseType.QuadIn)));
            }
        }

        /// <summary>Stops the back key from closing this window.</summary>
        public void DelBackKey()
        {
            BackKey.DelBackKey(CloseWindow);
        }

        public virtual void CloseWindow()
        {
            if (closing) return;
            closing = true;
            DelBackKey();
            if (anchor == null)
            {
                Destroy(gameObject);
                return;
            }
            anchor.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.25f, 1.1f, 1.1f, 1f),
                GAction.ScaleTo(1f / 6f, 0.2f, 0.2f, 0.2f),
                GAction.CallFunc(() => Destroy(gameObject))));
        }
    }
}
