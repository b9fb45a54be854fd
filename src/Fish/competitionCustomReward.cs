/*
 * Reports a press on a custom reward icon by raising show_custom_reward_info with the icon's world
 * position and its id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class competitionCustomReward : MonoBehaviour, IPointerDownHandler
    {

        public int id;
        public int Id { set { id = value; } get { return id; } }

        public void OnPointerDown(PointerEventData eventData)
        {
            EventCenter.Trigger("show_custom_reward_info", this.transform.position, id);
        }
    }
}
