// Stand-in for the Umeng analytics SDK (namespace Umeng: Analytics, GA): takes every call, keeps nothing
// and sends nothing.

namespace Umeng
{
    public class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
        }

        public static void SetLogEnabled(bool value)
        {
        }

        public static void Event(string eventId)
        {
        }
    }

    public class GA : Analytics
    {
        public enum PaySource
        {
            AppStore = 1,
            Alipay = 2,
            OnlineBank = 3,
            Tenpay = 4,
            ChinaMobile = 5,
            ChinaUnicom = 6,
            ChinaTelecom = 7,
            Paypal = 8,
            Source9 = 9,
            Source10 = 10,
            Source11 = 11,
            Source12 = 12,
            Source13 = 13,
            Source14 = 14,
            Source15 = 15,
            Source16 = 16,
            Source17 = 17,
            Source18 = 18,
            Source19 = 19,
            Source20 = 20
        }

        public static void StartLevel(string level)
        {
        }

        public static void FinishLevel(string level)
        {
        }

        public static void FailLevel(string level)
        {
        }

        public static void Pay(double cash, PaySource source, string item, int amount, double price)
        {
        }
    }
}
