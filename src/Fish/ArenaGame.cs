/*
 * Plays the treasure_title_show animation state each time arena_show_title fires and ignores the
 * event arguments. It listens only while enabled.
 */
using UnityEngine;

namespace Fish
{
    public class ArenaGame : MonoBehaviour {

        public Animator ani;

        void OnEnable()
        {
            EventCenter.Listen("arena_show_title", OnEvtShow);
        }

        void OnDisable()
        {
            EventCenter.Ignore("arena_show_title", OnEvtShow);
        }


        void OnEvtShow(params object[] args) {
            ani.Play("treasure_title_show");
        }
    }
}
