// Stand-in for the Umeng analytics SDK (namespace Umeng: Analytics, GA): keeps every call in memory
// (Analytics.Events, readable by a test) and sends nothing.
using System.Collections.Generic;

namespace Umeng
{
    // One recorded call: the method name, the event id or level/item name, and the other arguments.
    public class AnalyticsRecord
    {
        public string Method;
        public string Name;
        public object[] Args;

        public AnalyticsRecord(string method, string name, object[] args)
        {
            Method = method;
            Name = name;
            Args = args;
        }

        public override string ToString()
        {
            return Method + "(" + Name + (Args.Length > 0 ? ", " + string.Join(", ", Args) : "") + ")";
        }
    }

    public class Analytics
    {
        static readonly List<AnalyticsRecord> sEvents = new List<AnalyticsRecord>();
        static readonly object sLock = new object();

        public static string AppKey;
        public static string ChannelId;
        public static bool LogEnabled;

        // Every call so far, oldest first (a copy).
        public static List<AnalyticsRecord> Events
        {
            get
            {
                lock (sLock)
                {
                    return new List<AnalyticsRecord>(sEvents);
                }
            }
        }

        public static void ClearEvents()
        {
            lock (sLock)
            {
                sEvents.Clear();
            }
        }

        protected static void Record(string method, string name, params object[] args)
        {
            lock (sLock)
            {
                sEvents.Add(new AnalyticsRecord(method, name, args));
            }
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
            Record("StartWithAppKeyAndChannelId", appKey, channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            LogEnabled = value;
        }

        public static void Event(string eventId)
        {
            Record("Event", eventId);
        }

        public static void Event(string eventId, string label)
        {
            Record("Event", eventId, label);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Record("Event", eventId, new Dictionary<string, string>(attributes));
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
            Record("StartLevel", level);
        }

        public static void FinishLevel(string level)
        {
            Record("FinishLevel", level);
        }

        public static void FailLevel(string level)
        {
            Record("FailLevel", level);
        }

        public static void Pay(double cash, PaySource source, string item, int amount, double price)
        {
            Record("Pay", item, cash, source, amount, price);
        }
    }
}
