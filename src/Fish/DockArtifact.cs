/*
 * Artifact dock button. It appears at once when the activity list contains artifact. Otherwise it
 * requests the activity list and waits for an update naming artifact, or for the bag to hold any
 * of items 3554, 3555 or 3556. Either way, it requests the artifact upgrade configuration and info
 * from the server.
 */
using UnityEngine;

namespace Fish
{
    // 公主宝典
    public class DockArtifact : Dock
    {
        public DockArtifact() : base("ui_artifact", "btn", Position.Bottom, 9, false) { }

        void Start()
        {
            if (Hall.activities.Contains("artifact"))
            {
                Show();
            }
            else
            {
                // These listeners are added only in this branch; after Show runs they stay
                // attached until OnDestroy.
                EventCenter.Listen("evt_new_activity_update", OnEvtNewActivityUpdate);

                EventCenter.Listen("item_list_recive", OnEventBagItemChange);
                EventCenter.Listen("bag_item_change", OnEventBagItemChange);

                NetSender.SendFishMsg("game", "new_activity");
            }
            
            NetSender.SendFishMsg("game", "get_artifact_upgrade_conf");
            NetSender.SendFishMsg("game", "get_artifact_info");
        }

        void OnDestroy()
        {
            EventCenter.Ignore("evt_new_activity_update", OnEvtNewActivityUpdate);

            EventCenter.Ignore("item_list_recive", OnEventBagItemChange);
            EventCenter.Ignore("bag_item_change", OnEventBagItemChange);
        }

        void OnEvtNewActivityUpdate(object[] arr)
        {
            if (Hall.activities.Contains("artifact"))
            {
                Show();
            }
        }

        void OnEventBagItemChange(object[] arr)
        {
            if( Bag.inst.GetItemInfoById(3554) != null || 
                Bag.inst.GetItemInfoById(3555) != null || 
                Bag.inst.GetItemInfoById(3556) != null)
            {
                Show();
            }
        }
    }
}
