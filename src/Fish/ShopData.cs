/*
 * Keeps the in-memory shop catalog. Each product is registered by productId in a private
 * dictionary and also placed in one public list per ProductType, so UI code can read whole lists
 * while purchase code looks products up by id. SetShopList is the one way in: a new id is added to
 * the dictionary and appended to its type's list, and a known id replaces the stored object in
 * both places. SetOrderId, GetProduct and GetShopItem work through the dictionary only.
 * SetGameData separately copies store and recharge flags from a game data message, and Release
 * empties the catalog without touching those flags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class ShopData
    {
        /// <summary>
        /// Created when the class is first used. Every caller shares this one catalog, and Release
        /// empties it in place rather than replacing it.
        /// </summary>
        public static ShopData inst = new ShopData();
        
        /// <summary>
        /// How a product is paid for. The value is stored per product in CommonProduct.buyType.
        /// </summary>
        public enum BuyType
        {
            DirectBuy,//直接购买
            ConchExChange,//奖券兑换
        }
        
        /// <summary>
        /// Selects the list a product is placed in. Caishen has no case in InsertShopList or
        /// UpdateShopList, so Caishen products live only in the dictionary and can be reached only
        /// by id.
        /// </summary>
        public enum ProductType
        {
            Chip,//筹码
            Diamond,//钻石
            Conch,//奖券
            Member,//会员
            Pnnney,//帝王宝箱
            GrowthFund,//成长基金
            ShopGift,//商城门票礼包
            BruptGift,//突然降临礼包
            GunGift,//加炮卡礼包
            PrarlGift,//珍珠血包
            AmassFortunes,//聚宝盆
            HuanQu,//欢趣礼包
            BallinkoBall,//小游戏金蛋点击礼包
            Caishen,
            DailyGift,//每日优惠礼包
            WeeklyGift,//每周优惠礼包
            MonthGift,//月末优惠礼包
        }

        
        /// <summary>
        /// One shop entry, shared by reference between productDict and its type list, so a change
        /// made through either path is seen by both.
        /// </summary>
        public class CommonProduct
        {
            public string name;//名称(用来显示)
            public string des;//描述
            public string icon;//图标
            public string addFirstBuy;//首购额外赠送下标
            public int innerId;//在ShopController.mappingBtnId中的id
            public string addVip;//vip额外赠送的内容
            public string addHighMultiple;//高倍场赠送
            public string addTheme;//主题赠送
            public float addChipRation;//赠送筹码比率
            /// <summary>
            /// Key in productDict. An empty string makes SetShopList ignore the whole product.
            /// </summary>
            public string productId;//产品id
            /// <summary>
            /// Written after registration by SetOrderId, on the stored instance.
            /// </summary>
            public string orderId;//订单id
            public ProductType type;//购物车类型
            public BuyType buyType;//购买类型
            /// <summary>
            /// For Conch products, GetConponId compares this value against the requested amount
            /// divided by 10.
            /// </summary>
            public int price;
            public bool isFirstBuy;//是否首购
            public int number;//产品数量
        }
        
        //所有产品
        private Dictionary<string, CommonProduct> productDict = new Dictionary<string, CommonProduct>();
        //筹码产品
        public List<CommonProduct> chipList = new List<CommonProduct>();
        //钻石产品
        public List<CommonProduct> diamondList = new List<CommonProduct>();
        //奖券产品，兑换
        public List<CommonProduct> conchList = new List<CommonProduct>();
        //会员产品
        public List<CommonProduct> memberList = new List<CommonProduct>();
        //帝王宝箱
        public List<CommonProduct> penneyList = new List<CommonProduct>();
        //成长基金
        public List<CommonProduct> growthList = new List<CommonProduct>();
        //商城门票礼包
        public List<CommonProduct> shopGiftList = new List<CommonProduct>();
        //突然降临礼包
        public List<CommonProduct> bruptGiftList = new List<CommonProduct>();
        //加炮卡礼包
        public List<CommonProduct> gunGiftList = new List<CommonProduct>();
        //珍珠气血包
        public List<CommonProduct> prarlGiftList = new List<CommonProduct>();
        //聚宝盆
        public List<CommonProduct> amassFortunesList = new List<CommonProduct>();
        //欢趣礼包
        public List<CommonProduct> medalList = new List<CommonProduct>();
        //小游戏金蛋点击礼包
        public List<CommonProduct> ballInkoList = new List<CommonProduct>();
        //每日优惠礼包
        public List<CommonProduct> dailyGift = new List<CommonProduct>();
        //每周优惠礼包
        public List<CommonProduct> weeklyGift = new List<CommonProduct>();
        //月末优惠礼包
        public List<CommonProduct> monthGift = new List<CommonProduct>();
        
        /// <summary>
        /// This field and the following ones up to newRechargeGiftInfos are written only by
        /// SetGameData, and only for a matching gameId.
        /// </summary>
        public int isPenny = 0;
        public int pennyType = 0;
        public bool bought1Gift = false;
        public bool isNewStoreOpen = false;//是否开启新版商城
        public bool isNewerFirstCharge = false;//是否开启新首充
        public bool isBuyNewerFirstCharge = false;//是否购买新首充
        public long giftEndTime = 0;//礼包结束时间
        public List<MsgGameData.GData.NewRechargeGiftInfo> newRechargeGiftInfos;
        
        /// <summary>
        /// These package lists and the three remaining-time fields are not assigned anywhere in
        /// this class, and Release leaves them as they are.
        /// </summary>
        public List<MsgNewGiftStore.Package> dayLists;
        public List<MsgNewGiftStore.Package> weekLists;
        public List<MsgNewGiftStore.Package> monthLists;
        public long leftDayGift = 0;//每日优惠剩余时间
        public long leftWeekGift = 0;//每周优惠剩余时间
        public long leftMonthGift = 0;//月末优惠剩余时间
        
        //gamedata
        public void SetGameData(MsgGameData data)
        {
            // Only a message whose gameId is 9999 updates the fields. Any other message leaves the
            // previous values untouched.
            if (data.gameId == 9999)
            {
                isPenny = data.gdata.penny;
                pennyType = data.gdata.pennyType;
                // Only the exact value 1 counts as bought. A value of 0, 2 or anything else gives
                // false.
                bought1Gift = (data.gdata.TY28T000102_bought == 1);
                isNewStoreOpen = data.gdata.isNewStoreOpen;
                isNewerFirstCharge = data.gdata.isNewRechargeOpen;
                // Any positive count counts as bought; for example, 3 gives true, and 0 gives
                // false.
                isBuyNewerFirstCharge = (data.gdata.firstRechargeBuyTimes > 0);
                // Stores the message's list reference itself, so later changes to that list are
                // visible here.
                newRechargeGiftInfos = data.gdata.newRechargeGiftInfos;
                giftEndTime = data.gdata.newRechargeGiftEndtime;
            }
        }

        /// <summary>
        /// Writes onto the stored instance, which is the same object held in its type list, so list
        /// readers see the new order id too. An unknown id only logs an error.
        /// </summary>
        public void SetOrderId(string productId, string orderId)
        {
            if (productDict.ContainsKey(productId))
            {
                productDict[productId].orderId = orderId;
            }
            else
            {
                Debug.LogError("product is not exist!");
            }
        }

        public bool CheckIsProductExist(string productId)
        {
            return productDict.ContainsKey(productId);
        }

        /// <summary>
        /// Returns the stored instance, not a copy, or null for an unknown id. Edits made by the
        /// caller change the catalog.
        /// </summary>
        public CommonProduct GetProduct(string productId)
        {
            if (productDict.ContainsKey(productId))
            {
                return productDict[productId];
            }
            return null;
        }
        
        /// <summary>
        /// Single entry point for registering or refreshing a product. It keeps productDict and the
        /// type lists pointing at the same objects.
        /// </summary>
        public void SetShopList(CommonProduct commonProduct)
        {
            // A null product or an empty productId is dropped silently, and no collection changes.
            if (commonProduct == null || commonProduct.productId == "")
            {
                return;
            }

            // Known id: both the dictionary entry and the matching list entry are swapped for the
            // new object. The list keeps its length and order.
            if (productDict.ContainsKey(commonProduct.productId))
            {
                productDict[commonProduct.productId] = commonProduct;
                UpdateShopList(commonProduct);
            }
            else
            {
                // New id: the earlier ContainsKey check means Add cannot hit a duplicate key. The
                // product is appended at the end of its type list, so list order is arrival order.
                productDict.Add(commonProduct.productId, commonProduct);
                InsertShopList(commonProduct);
            }
        }

        /// <summary>
        /// Same lookup as GetProduct: the stored instance, or null when the id is unknown.
        /// </summary>
        public CommonProduct GetShopItem(string productId)
        {
            if (productDict.ContainsKey(productId))
            {
                return productDict[productId];
            }
            return null;
        }
        
        /// <summary>
        /// Chooses the list from the product's current type. If a product arrives with a different
        /// type than before, only the new type's list is searched, and a Caishen product matches no
        /// case.
        /// </summary>
        private void UpdateShopList(CommonProduct product)
        {
            if (product == null)
            {
                return;
            }
            switch (product.type)
            {
                case ProductType.Chip:
                    ReplaceItem(chipList,product);
                    break;
                case ProductType.Diamond:
                    ReplaceItem(diamondList, product);
                    break;
                case ProductType.Conch:
                    ReplaceItem(conchList, product);
                    break;
                case ProductType.Member:
                    ReplaceItem(memberList, product);
                    break;
                case ProductType.Pnnney:
                    ReplaceItem(penneyList,product);
                    break;
                case ProductType.GrowthFund:
                    ReplaceItem(growthList,product);
                    break;
                case ProductType.ShopGift:
                    ReplaceItem(shopGiftList,product);
                    break;
                case ProductType.BruptGift:
                    ReplaceItem(bruptGiftList,product);
                    break;
                case ProductType.GunGift:
                    ReplaceItem(gunGiftList,product);
                    break;
                case ProductType.PrarlGift:
                    ReplaceItem(prarlGiftList,product);//珍珠礼包
                    break;
                case ProductType.AmassFortunes:
                    ReplaceItem(amassFortunesList,product);
                    break;
                case ProductType.HuanQu:
                    ReplaceItem(medalList,product);
                    break;
                case ProductType.BallinkoBall:
                    ReplaceItem(ballInkoList,product);
                    break;
                case ProductType.DailyGift:
                    ReplaceItem(dailyGift,product);
                    break;
                case ProductType.WeeklyGift:
                    ReplaceItem(weeklyGift,product);
                    break;
                case ProductType.MonthGift:
                    ReplaceItem(monthGift,product);
                    break;
            }
        }

        /// <summary>
        /// Scans the whole list and replaces every element with a matching productId. When nothing
        /// matches, the list is left unchanged.
        /// </summary>
        private void ReplaceItem(List<CommonProduct> _list, CommonProduct item)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (item.productId == _list[i].productId)
                {
                    _list[i] = item;
                }
            }
        }
        
        /// <summary>
        /// Appends without a duplicate check. SetShopList reaches this method only for ids that are
        /// not yet in productDict.
        /// </summary>
        private void InsertShopList(CommonProduct product)
        {
            if (product == null)
            {
                return;
            }
            switch (product.type)
            {
                case ProductType.Chip:
                    chipList.Add(product);
                    break;
                case ProductType.Diamond:
                    diamondList.Add(product);
                    break;
                case ProductType.Conch:
                    conchList.Add(product);
                    break;
                case ProductType.Member:
                    memberList.Add(product);
                    break;
                case ProductType.Pnnney:
                    penneyList.Add(product);
                    break;
                case ProductType.GrowthFund:
                    growthList.Add(product);
                    break;
                case ProductType.ShopGift:
                    shopGiftList.Add(product);
                    break;
                case ProductType.BruptGift:
                    bruptGiftList.Add(product);
                    break;
                case ProductType.GunGift:
                    gunGiftList.Add(product);
                    break;
                case ProductType.PrarlGift:
                    prarlGiftList.Add(product);//珍珠礼包
                    break;
                case ProductType.AmassFortunes:
                    amassFortunesList.Add(product);
                    break;
                case ProductType.HuanQu:
                    medalList.Add(product);
                    break;
                case ProductType.BallinkoBall:
                    ballInkoList.Add(product);
                    break;
                case ProductType.DailyGift:
                    dailyGift.Add(product);
                    break;
                case ProductType.WeeklyGift:
                    weeklyGift.Add(product);
                    break;
                case ProductType.MonthGift:
                    monthGift.Add(product);
                    break;
            }
        }
        
        /// <summary>
        /// Divides the needed amount by 10 using integer division, then returns the id of the first
        /// conch product in list order whose price is at least that. Example: needConch 255 becomes
        /// 25; with prices 10, 30 and 50 it returns the 30 product. The result depends on insertion
        /// order, not on which price is lowest. It returns null when the list is empty or every
        /// price is smaller.
        /// </summary>
        public string GetConponId(int needConch)
        {
            needConch /= 10;
            for (int i = 0; i < conchList.Count; i++)
            {
                if(conchList[i].price >= needConch)
                {
                    return conchList[i].productId;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Empties the dictionary and every type list, so products registered afterwards start a
        /// fresh catalog. The fields set by SetGameData and the package lists are kept.
        /// </summary>
        public void Release()
        {
            productDict.Clear();

            chipList.Clear();
            
            diamondList.Clear();
            
            conchList.Clear();
            
            memberList.Clear();
            
            penneyList.Clear();
            
            growthList.Clear();
            
            shopGiftList.Clear();
            
            bruptGiftList.Clear();
            
            gunGiftList.Clear();
            
            prarlGiftList.Clear();
            
            amassFortunesList.Clear();

            medalList.Clear();
            
            ballInkoList.Clear();

            dailyGift.Clear();
            weeklyGift.Clear();
            monthGift.Clear();
        }
    }
}
