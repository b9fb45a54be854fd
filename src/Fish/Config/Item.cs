namespace Fish {
public partial class Config
{
    /// <summary>
    /// 道具配置
    /// </summary>
    public class Item
    {
        /// <summary>
        /// 道具id
        /// </summary>
        public int itemId;

        /// <summary>
        /// 技能id
        /// </summary>
        public int skillId;

        /// <summary>
        /// 价值
        /// </summary>
        public int value;

        /// <summary>
        /// 背包最多拥有数量
        /// </summary>
        public int maxNumber;

        /// <summary>
        /// 商城价格
        /// </summary>
        public int price;

        /// <summary>
        /// 商店图标
        /// </summary>
        public string icon;

        /// <summary>
        /// 大图标
        /// </summary>
        public string bigIcon;

        /// <summary>
        /// 道具名字
        /// </summary>
        public string itemName;

        /// <summary>
        /// 道具描述
        /// </summary>
        public string itemDesc;

        /// <summary>
        /// 按钮动作
        /// </summary>
        public string[] actions;

        /// <summary>
        /// 交易限制
        /// </summary>
        public int trade_limit;

        /// <summary>
        /// 赠送道具
        /// </summary>
        public int serve_id;

        /// <summary>
        /// 光效动画
        /// </summary>
        public int light_effect;

        /// <summary>
        /// 第二个光效动画
        /// </summary>
        public int light_effect2;
    }
}
}
