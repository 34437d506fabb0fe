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

        class PendingReply
        {
            public int Frame;
            public string GameObjectName;
            public string Method;
            public string Message;
        }

        internal static readonly JavaSide Activity = new ActivitySide();

        // The order code SetOrderUnit gave for each action id.
        static readonly Dictionary<int, string> sCodes = new Dictionary<int, string>();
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

        // Every billing reply sent so far, as "<code>@<tradeId>" (a copy).
        public static List<string> Replies
        {
            get { return new List<string>(sReplies); }
        }

        public static string GetOrderCode(int action)
        {
            string code;
            return sCodes.TryGetValue(action, out code) ? code : "";
        }

        internal static void SetOrderUnit(int action, string code)
        {
            sCodes[action] = code;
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
