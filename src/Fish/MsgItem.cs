/*
 * Plain data holders for items in game messages: an item id with count and gain, a gift item with
 * an event id, and an artifact's item id with its ratio.
 */
namespace Fish
{
    public class MsgCommonItem
    {
        public int itemId;
        public long itemCount;
        public long gain;
        public MsgCommonItem()
        {

        }
        public MsgCommonItem(int id, long count)
        {
            itemId = id;
            itemCount = count;
        }
    }

    public class MsgGiftItem
    {
        public int _id;
        public long _count;
        public int _evtId;

        public MsgGiftItem(int id, long count, int evtId)
        {
            _id = id;
            _count = count;
            _evtId = evtId;
        }

        public MsgGiftItem(int id, long count)
        {
            _id = id;
            _count = count;
            // Without an evtId, a property event is registered with HandlerPlayerProperty and the
            // id it returns is stored.
            _evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40f, count, id);
        }
    }

    public class MsgArtifactAddition
    {
        public int itemId;
        public int ratio;
        public MsgArtifactAddition()
        {

        }
    }
}
