/*
 * Holds fixed BI event ids, one for each sign-in step from showing the login screen to a
 * successful login. The values run consecutively from 120020 to 120030.
 */
namespace Fish
{
    /// <summary>BI event ids of the sign-in steps.</summary>
    public static class BILoginType
    {
        public const int ShowGameLogin = 120020;
        public const int StartGameBtn = 120021;
        public const int QuickLoginStart = 120022;
        public const int LoginConnSucc = 120023;
        public const int LoginConnFailed = 120024;
        public const int LoginConnEnd = 120025;
        public const int SocketConnSucc = 120026;
        public const int SocketConnFailed = 120027;
        public const int LoginGetUserInfo = 120028;
        public const int LoginFailed = 120029;
        public const int LoginOK = 120030;
    }
}
