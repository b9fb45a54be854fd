/*
 * Parses a mail reply into header fields and a list of messages. Each element of result.msgs
 * becomes one Msgs, in order. A message may carry an attachment, whose 'assets' array becomes a
 * list of item id and count pairs. -1 is passed as the fallback for code, isRead and isReceived,
 * unlike the 0 used for most other ints.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    public class MsgMail : MsgBase
    {
        public string action;
        public int code;
        public int msgCnt;
        public List<MsgMail.Msgs> msgs = new List<MsgMail.Msgs>();
        public int readid;
        public int recvCnt;
        public int typeid;

        public MsgMail(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.action = base.String(jobj, "action", "");
            this.typeid = base.Int(jobj, "typeid", 0);
            this.recvCnt = base.Int(jobj, "recvCnt", 0);
            this.msgCnt = base.Int(jobj, "msgCnt", 0);
            this.readid = base.Int(jobj, "readid", 0);
            this.code = base.Int(jobj, "code", -1);
            // 'msgs' is read without a presence check, so the reply must carry the array. An empty
            // array leaves msgs empty.
            JArray array = (JArray) jobj.GetValue("msgs");
            int num = 0;
            while (num < array.Count)
            {
                JObject jobj1 = (JObject) array[num];
                MsgMail.Msgs item = new MsgMail.Msgs();
                item.time = base.String(jobj1, "time", "");
                item.text = base.String(jobj1, "text", "");
                item.gameid = base.Int(jobj1, "gameid", 0);
                item.from = base.String(jobj1, "from", "");
                item.isRead = base.Int(jobj1, "isRead", -1);
                item.id = base.Int(jobj1, "id", 0);
                item.isReceived = base.Int(jobj1, "isReceived", -1);
                // A mail without 'attachment' leaves its attachment dictionary empty. Callers
                // should test ContainsKey or Count before reading it.
                if (jobj1["attachment"] != null)
                {
                    JObject obj3 = (JObject) jobj1.GetValue("attachment");
                    MsgMail.Msgs.Attachment attachment = new MsgMail.Msgs.Attachment();
                    attachment.typeid = base.String(obj3, "typeid", "");
                    attachment.eventid = base.String(obj3, "eventid", "");
                    attachment.eventparam = base.Int(obj3, "eventparam", 0);
                    attachment.create_time = base.Int(obj3, "create_time", 0);
                    attachment.is_present = base.Bool(obj3, "is_present", false);
                    // An attachment must carry an 'assets' array. Each asset count is read as a
                    // long, the only 64-bit value in this message.
                    JArray array2 = (JArray) obj3.GetValue("assets");
                    int index = 0;
                    while (index < array2.Count)
                    {
                        JObject obj4 = (JObject) array2[index];
                        MsgMail.Msgs.Attachment.Assets asset = new MsgMail.Msgs.Attachment.Assets();
                        asset.itemId = base.String(obj4, "itemId", "");
                        asset.count = base.Long(obj4, "count", (long) 0);
                        attachment.assets.Add(asset);
                        index++;
                    }
                    // The dictionary holds at most one entry, always under the key 'attachment'.
                    item.attachment.Add("attachment", attachment);
                }
                this.msgs.Add(item);
                num++;
            }
        }

        public class Msgs
        {
            /// <summary>
            /// Keyed by the literal 'attachment'. It is empty when the mail has no attachment.
            /// </summary>
            public Dictionary<string, MsgMail.Msgs.Attachment> attachment = new Dictionary<string, MsgMail.Msgs.Attachment>();
            public string from;
            public int gameid;
            public int id;
            public int isRead;
            public int isReceived;
            public string text;
            public string time;

            public class Attachment
            {
                public int create_time;
                public string eventid;
                public int eventparam;
                public bool is_present;
                public List<MsgMail.Msgs.Attachment.Assets> assets = new List<MsgMail.Msgs.Attachment.Assets>();
                public string typeid;

                public class Assets
                {
                    public long count;
                    public string itemId;
                }
            }
        }
    }
}
