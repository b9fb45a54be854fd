namespace Fish
{
    /// <summary>
    /// A monopoly reward: an item and count, or (type ratio) an addition; evtId is the property
    /// event that adds the item once its animation ends.
    /// </summary>
    public class MonoPolyRewardItem
    {
        public int type;
        public int itemId;
        public int itemCount;
        public float addition;
        public int evtId;
    }
}
