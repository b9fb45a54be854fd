namespace Fish
{
    /// <summary>
    /// Why a fish leaves the table, as the server sends it: 1 it was taken off (it swims away),
    /// 2 a bomb killed it, 3 it was caught (it stops where it is).
    /// </summary>
    public static class Const
    {
        public const int DIE_REASON_NORMAL = 1;
        public const int DIE_REASON_BOMB = 2;
        public const int DIE_REASON_FREEZE = 3;
    }
}
