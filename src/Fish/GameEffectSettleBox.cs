using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Reward boxes of the local player's catches: "catch_success" announces a box (AddSettleBox);
    /// the catch's effect carries it (Create) and, when the effect is gone, the box opens
    /// (GetSettleBox) and the catch's balance event (evtId) is settled.
    /// </summary>
    public static class GameEffectSettleBox
    {
        private static readonly HashSet<int> boxes = new HashSet<int>();

        public static void AddSettleBox(int boxId)
        {
            if (boxId > 0)
                boxes.Add(boxId);
        }

        /// <summary>
        /// Opens the box when the effect object goes.
        /// </summary>
        public static void Create(GameObject effect, int boxId, int evtId)
        {
            if (effect == null || boxId <= 0)
                return;
            var holder = effect.AddComponent<Holder>();
            holder.boxId = boxId;
            holder.evtId = evtId;
        }

        public static void GetSettleBox(int boxId)
        {
            GetSettleBox(boxId, 0);
        }

        /// <summary>
        /// Opens an announced box once.
        /// </summary>
        public static void GetSettleBox(int boxId, int evtId)
        {
            if (!boxes.Remove(boxId))
                return;
            UIPopup.Load("ui_game", "settle_box", false);
            if (evtId > 0)
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
        }

        public class Holder : MonoBehaviour
        {
            public int boxId;
            public int evtId;

            void OnDestroy()
            {
                GetSettleBox(boxId, evtId);
            }
        }
    }
}
