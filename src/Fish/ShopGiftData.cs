using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The gift packs of the gift store, as the last "game_get_gift_store" reply listed them;
    /// null until the first reply.
    /// </summary>
    public class ShopGiftData
    {
        public static ShopGiftData inst = new ShopGiftData();

        public List<MsgGiftStore.Package> packages;
    }
}
