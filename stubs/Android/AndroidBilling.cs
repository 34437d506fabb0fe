// Stand-in for the phone's billing service behind the activity (stand-in only; not a Unity API).
// Order/OrderByOther are answered UNPAID on a later frame: UnitySendMessage("UICommunicator", "OnBillingFinish",
// "<code>@00000000000000000000"), <code> being the order code SetOrderUnit recorded for that action id.
// Only a test's own call to AnswerNextOrdersPaid makes it answer paid ("<code>@<twenty digits, not all zero>").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidBilling
    {
        public const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";
        public const string OrderItemMapClass = "com.Unity.Purchase.OrderItemMap";
        public const string UmengClass = "com.Funny.UMeng_SDK";
        public const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";
        public const string FailedTradeId = "00000000000000000000";

        // One order unit as SetOrderUnit gave it.
        public class OrderUnit
        {
            public int Action;
            public string Name;
            public string Desc;
            public string Code;
            public long Price;
        }

        class PendingReply
        {
            public int Frame;
            public string GameObjectName;
            public string Method;
            public string Message;
        }

        internal static readonly JavaSide Activity = new ActivitySide();

        static readonly Dictionary<int, OrderUnit> sUnits = new Dictionary<int, OrderUnit>();
        static readonly List<string> sCalls = new List<string>();
        static readonly List<string> sReplies = new List<string>();
        static readonly List<PendingReply> sPending = new List<PendingReply>();
        static int sPaidLeft;
        static long sTradeCounter;
        static AndroidBillingRunner sRunner;

        // Test-only: the next 'count' orders are answered paid. Nothing in the game or the host calls this.
        public static void AnswerNextOrdersPaid(int count)
        {
            sPaidLeft = Math.Max(0, count);
        }

        // Every Java call made so far, as "Class.Method(arg, …)" (a copy).
        public static List<string> Calls
        {
            get { return new List<string>(sCalls); }
        }

        // Every billing reply sent so far, as "<code>@<tradeId>" (a copy).
        public static List<string> Replies
        {
            get { return new List<string>(sReplies); }
        }

        // The order units recorded by SetOrderUnit, by action id (a copy).
        public static Dictionary<int, OrderUnit> OrderUnits
        {
            get { return new Dictionary<int, OrderUnit>(sUnits); }
        }

        // Test-only: forgets the calls and replies logged so far (the order units stay).
        public static void ClearLog()
        {
            sCalls.Clear();
            sReplies.Clear();
        }

        public static int PendingReplies
        {
            get { return sPending.Count; }
        }

        public static string GetOrderCode(int action)
        {
            OrderUnit u;
            return sUnits.TryGetValue(action, out u) ? u.Code : "";
        }

        internal static void RecordCall(string className, string method, object[] args)
        {
            string[] parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
                parts[i] = Convert.ToString(args[i], System.Globalization.CultureInfo.InvariantCulture);
            string shortClass = className.Substring(className.LastIndexOf('.') + 1);
            sCalls.Add(shortClass + "." + method + "(" + string.Join(", ", parts) + ")");
        }

        internal static void SetOrderUnit(int action, string name, string desc, string code, long price)
        {
            sUnits[action] = new OrderUnit { Action = action, Name = name, Desc = desc, Code = code, Price = price };
        }

        internal static void QueueOrderReply(int action)
        {
            string tradeId = FailedTradeId;
            if (sPaidLeft > 0)
            {
                sPaidLeft--;
                sTradeCounter++;
                tradeId = sTradeCounter.ToString("D20");
            }
            QueueMessage("UICommunicator", "OnBillingFinish", GetOrderCode(action) + "@" + tradeId);
        }

        // Java's UnityPlayer.UnitySendMessage: delivered on a later frame, as the phone's side is asynchronous.
        internal static void UnitySendMessage(string gameObjectName, string method, string message)
        {
            QueueMessage(gameObjectName, method, message);
        }

        static void QueueMessage(string gameObjectName, string method, string message)
        {
            EnsureRunner();
            sPending.Add(new PendingReply { Frame = Time.frameCount, GameObjectName = gameObjectName, Method = method, Message = message });
        }

        static void EnsureRunner()
        {
            if (sRunner != null)
                return;
            GameObject go = new GameObject("[AndroidActivity]");
            go.hideFlags = HideFlags.HideInHierarchy;
            Object.DontDestroyOnLoad(go);
            sRunner = go.AddComponent<AndroidBillingRunner>();
        }

        // Sends the messages queued on an earlier frame (the runner calls this once a frame).
        internal static void Deliver()
        {
            int frame = Time.frameCount;
            List<PendingReply> due = sPending.FindAll(p => p.Frame < frame);
            if (due.Count == 0)
                return;
            sPending.RemoveAll(p => p.Frame < frame);
            foreach (PendingReply p in due)
            {
                if (p.Method == "OnBillingFinish")
                    sReplies.Add(p.Message);
                GameObject go = GameObject.Find(p.GameObjectName);
                if (go == null)
                {
                    Debug.LogWarning("UnitySendMessage: GameObject " + p.GameObjectName + " not found");
                    continue;
                }
                go.SendMessage(p.Method, p.Message, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // The hidden runner that delivers the phone's replies (made on first use, kept across scene loads).
    public class AndroidBillingRunner : MonoBehaviour
    {
        void Update()
        {
            AndroidBilling.Deliver();
        }
    }
}
