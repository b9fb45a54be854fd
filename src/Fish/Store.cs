namespace Fish
{
    /// <summary>
    /// The store's state as the older windows name it. It is the catalogue's own state
    /// (ShopData), so a first charge that ShopData records is seen here at once.
    /// </summary>
    public class Store
    {
        public static Store inst = new Store();

        /// <summary>1 once the first-charge (penny) offer was bought.</summary>
        public int isPenny
        {
            get { return ShopData.inst.isPenny; }
        }

        /// <summary>Whether the one-time gift TY28T000102 was bought.</summary>
        public bool bought1Gift
        {
            get { return ShopData.inst.bought1Gift; }
        }

        public void SetGameData(MsgGameData msg)
        {
            ShopData.inst.SetGameData(msg);
        }
    }
}
