namespace Fish {
public partial class Config
{
    /// <summary>
    /// 武器
    /// </summary>
    public class Weapon
    {
        /// <summary>
        /// 武器id
        /// </summary>
        public int weaponId;

        /// <summary>
        /// 消耗
        /// </summary>
        public int weaponCost;

        /// <summary>
        /// 武器倍率
        /// </summary>
        public int multiple;

        /// <summary>
        /// 武器cd
        /// </summary>
        public float cooldown;

        /// <summary>
        /// 子弹速度
        /// </summary>
        public int bulletSpeed;

        /// <summary>
        /// 武器名字
        /// </summary>
        public string weaponName;

        /// <summary>
        /// 附加值
        /// </summary>
        public int addition;
    }
}
}
