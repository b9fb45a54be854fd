/*
 * Each element of result.groups becomes a Group holding grpId, the float enT and fStartId, added
 * to the groups field in server order.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	public class MsgAddGroup : MsgBase
    {
        public class Group
        {
            public string grpId;
            public float enT;
            public int fStartId;
        }

        public int gameId;
        public List<Group> groups = new List<Group>();
		public MsgAddGroup(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            // This local JArray shadows the field of the same name, which is why the loop adds
            // through this.groups.
            JArray groups = (JArray)result["groups"];
            for(int i = 0; i < groups.Count; ++i)
            {
                JObject groupJO = (JObject)groups[i];
                Group group = new Group();
                group.grpId = String(groupJO, "grpId");
                group.enT = Float(groupJO, "enT");
                group.fStartId = Int(groupJO, "fStartId");
                this.groups.Add(group);
            }
        }
    }
}
