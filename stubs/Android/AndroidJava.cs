// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJavaException) and
// for the phone's Java side behind it: the game's activity (com.unity3d.player.UnityPlayer.currentActivity), its
// billing (com.Unity.Purchase.OrderItemMap) and com.Funny.UMeng_SDK. See AndroidBilling.cs for the answers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message)
            : base(message)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal JavaSide mSide;
        bool mDisposed;

        /// <summary>
        /// Unity's AndroidJavaObject has a public constructor taking a Java class name and
        /// arguments. Here there is only this internal one, so game code gets an object only
        /// through AndroidJavaClass or as a returned value.
        /// </summary>
        internal AndroidJavaObject(JavaSide side)
        {
            mSide = side;
        }

        public void Call(string methodName, params object[] args)
        {
            Side().Invoke(methodName, args ?? new object[0], false);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return JavaSide.ConvertTo<ReturnType>(Side().Invoke(methodName, args ?? new object[0], false), methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Side().Invoke(methodName, args ?? new object[0], true);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return JavaSide.ConvertTo<ReturnType>(Side().Invoke(methodName, args ?? new object[0], true), methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return JavaSide.ConvertTo<FieldType>(Side().GetField(fieldName, true), fieldName);
        }

        /// <summary>
        /// Only sets a flag, so later calls throw; no Java reference exists here to release, unlike
        /// in Unity, where Dispose frees the Java-side reference.
        /// </summary>
        public void Dispose()
        {
            mDisposed = true;
        }

        JavaSide Side()
        {
            if (mDisposed)
                throw new AndroidJavaException("java object disposed");
            return mSide;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(JavaSide.ForClass(className))
        {
        }
    }

    // One Java class or object of the stand-in phone. Unknown classes, methods and fields throw, as JNI does.
    internal abstract class JavaSide
    {
        public readonly string ClassName;

        protected JavaSide(string className)
        {
            ClassName = className;
        }

        public abstract object Invoke(string method, object[] args, bool isStatic);

        public virtual object GetField(string field, bool isStatic)
        {
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + ClassName + "." + field);
        }

        protected AndroidJavaException NoMethod(string method)
        {
            return new AndroidJavaException("java.lang.NoSuchMethodError: " + ClassName + "." + method);
        }

        /// <summary>
        /// Only these four names resolve, each to an in-process C# handler, whereas Unity's
        /// AndroidJavaClass looks up any class in the device's Java runtime. Each call builds a new
        /// handler, except for the activity class, which always gives the one shared
        /// AndroidBilling.Activity.
        /// </summary>
        public static JavaSide ForClass(string className)
        {
            switch (className)
            {
                case AndroidBilling.UnityPlayerClass:
                    return new UnityPlayerSide();
                case AndroidBilling.OrderItemMapClass:
                    return new OrderItemMapSide();
                case AndroidBilling.UmengClass:
                    return new EmptyClassSide(className);
                case AndroidBilling.ActivityClass:
                    return AndroidBilling.Activity;
            }
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public static T ConvertTo<T>(object value, string what)
        {
            if (value == null)
            {
                if (default(T) != null)
                    throw new AndroidJavaException("no " + typeof(T).Name + " value from " + what);
                return default(T);
            }
            if (value is T)
                return (T)value;
            if (value is JavaSide && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject((JavaSide)value);
            if (value is JavaSide && typeof(T) == typeof(AndroidJavaClass))
                return (T)(object)new AndroidJavaClass(((JavaSide)value).ClassName);
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    internal class EmptyClassSide : JavaSide
    {
        public EmptyClassSide(string className)
            : base(className)
        {
        }

        public override object Invoke(string method, object[] args, bool isStatic)
        {
            throw NoMethod(method);
        }
    }

    // com.unity3d.player.UnityPlayer: the static currentActivity and UnitySendMessage.
    internal class UnityPlayerSide : JavaSide
    {
        public UnityPlayerSide()
            : base(AndroidBilling.UnityPlayerClass)
        {
        }

        public override object GetField(string field, bool isStatic)
        {
            if (field == "currentActivity")
                return AndroidBilling.Activity;
            return base.GetField(field, isStatic);
        }

        public override object Invoke(string method, object[] args, bool isStatic)
        {
            if (method == "UnitySendMessage" && args.Length == 3)
            {
                AndroidBilling.UnitySendMessage(Convert.ToString(args[0]), Convert.ToString(args[1]), Convert.ToString(args[2]));
                return null;
            }
            throw NoMethod(method);
        }
    }

    // com.Unity.Purchase.OrderItemMap: SetOrderUnit(int action, String name, String desc, String code, long price).
    internal class OrderItemMapSide : JavaSide
    {
        public OrderItemMapSide()
            : base(AndroidBilling.OrderItemMapClass)
        {
        }

        public override object Invoke(string method, object[] args, bool isStatic)
        {
            if (method == "SetOrderUnit" && args.Length == 5)
            {
                AndroidBilling.SetOrderUnit(Convert.ToInt32(args[0]), Convert.ToString(args[3]));
                return null;
            }
            throw NoMethod(method);
        }
    }

    // The game's activity: every method SystemCaller calls, answered as SystemCaller's own no-activity branch
    // answers, and the billing (Order/OrderByOther reply unpaid on a later frame).
    internal class ActivitySide : JavaSide
    {
        // SystemCaller's own defaults (the values it uses when there is no activity).
        static readonly Dictionary<string, object> sAnswers = new Dictionary<string, object>
        {
            { "MainPanel_Buy_Weapon", false },
            { "OSneeds_Function", 1 },
            { "setOrderShow", false },
            { "setDiscount", 9 },
            { "Buy_Function", 1 },
            { "BtnSpaceBig", false },
            { "BtnCloseHUD", false },
            { "PriceHUD", false },
            { "setShowPackage", 2 },
            { "PassSelectPopUpGift1", 25 },
            { "PassSelectPopUpGift2", 25 },
            { "EquipmentPopUpGift1", 25 },
            { "EquipmentPopUpGift2", 25 },
            { "RolePopUpGift1", 25 },
            { "RolePopUpGift2", 25 },
            { "PassEvenPopUpGift", 29 },
            { "PassOddPopUpGift", 0 },
            { "QuitPopUpGift", 0 },
            { "InGamePopUpGift", 0 },
            { "MainPanelPopUpGift", 25 },
            { "setShowRandomAward", true },
            { "ChannelId", "App Store" },
            { "PaySource", 1 },
            { "MoreGameShow", false },
            { "setMoreGame", false },
            { "ExchangeShow", false },
            { "setExitGame", false },
        };

        public ActivitySide()
            : base(AndroidBilling.ActivityClass)
        {
        }

        public override object Invoke(string method, object[] args, bool isStatic)
        {
            switch (method)
            {
                case "Order":
                case "OrderByOther":
                    if (args.Length != 1)
                        throw NoMethod(method);
                    AndroidBilling.QueueOrderReply(Convert.ToInt32(args[0]));
                    return null;
                case "SendRedeemCode":
                case "ExitGame":
                    // No reply (as without an activity).
                    return null;
            }
            object answer;
            if (sAnswers.TryGetValue(method, out answer))
                return answer;
            throw NoMethod(method);
        }
    }
}
