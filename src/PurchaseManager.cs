/*
 * Connects in-app purchase requests to the native billing layer and routes results back to
 * listeners. The constructor loads the payment config into a dictionary keyed by order code, and
 * also pushes each row to the native order list. An order adds an entry marked as ordered to
 * mListTargetIAPCode and then calls the native side. The result string comes back through
 * UICommunicator.OnBillingFinish into ProcessBill, where it is queued, checked against the
 * dictionary and the ordered entries, and reported to analytics. Every registered IPurchase
 * listener then hears success or failure. Unregistering during a notification is deferred until
 * the loop ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One purchasable entry. LoadXMLTable fills mCode, mAction, mGiftName and mPrice from a
/// PaymentData row: mAction is the row's key and mCode is its OrderInfo.
/// </summary>
public class IAPCodeUnit
{
	public string mCode;
	public string mPlatformCode;
	public int mAction;
	public string mValue;
	public string mDesc;
	public int mVal;

    public int mGiveCoin;
    public int mGiveGem;
    public string mGiftName;
    public long mPrice;
}
internal class OrderUnit
{
	public IAPCodeUnit mUnit;
	/// <summary>
	/// Copies mCode, mPlatformCode, mAction, mValue and mDesc into a fresh IAPCodeUnit instead of
	/// keeping the caller's object, so later edits to unit don't reach mUnit.
	/// </summary>
	public void SetUnit(IAPCodeUnit unit)
	{
		this.mUnit = new IAPCodeUnit ();
		this.mUnit.mCode = unit.mCode;
		this.mUnit.mPlatformCode = unit.mPlatformCode;
		this.mUnit.mAction = unit.mAction;
		this.mUnit.mValue = unit.mValue;
		this.mUnit.mDesc = unit.mDesc;
	}
}
/// <summary>
/// Parsed native billing result. The text before '@' is the order code, which is matched against
/// mDictIAPCode keys, and the text after it is the trade id; for example "abc@123" gives order
/// "abc" and trade "123".
/// </summary>
internal class IAPPair
{
	private const string DEFAULT_FAILED_CODE = "00000000000000000000";
	public string mOrderId;
	public string mTradeId;
	public IAPPair(string str)
	{
		mOrderId = string.Empty;
		mTradeId = string.Empty;

		string[] pair = str.Split('@');
		if(pair == null)
			return;

		mOrderId = pair[0];
		mTradeId = pair[1];
	}
	/// <summary>
	/// A result counts as valid when it has an order code and its trade id differs from
	/// DEFAULT_FAILED_CODE; the trade id is not checked beyond that.
	/// </summary>
	public bool IsVaild()
	{
		bool valid = !string.IsNullOrEmpty(mOrderId);
		if(valid)
		{
			valid = mTradeId != DEFAULT_FAILED_CODE;		// Failed code
		}

		return valid;
	}
}
//------------------------------------------
internal class IAPOrderCode
{
	/// <summary>
	/// mTargetCode is the order code this entry waits on, mOrderType keeps the value passed to
	/// OrderItem, and mOrdered marks an entry that has been sent to the native side.
	/// </summary>
	public string mTargetCode = string.Empty;
	public int mOrderType;

	public bool mOrdered;

	public IAPOrderCode()
	{
	}
	/// <summary>
	/// Used by GetNotOrder so the caller gets an object separate from the list entry it removes.
	/// </summary>
	public IAPOrderCode(IAPOrderCode other)
	{
		mTargetCode = other.mTargetCode;
		mOrderType = other.mOrderType;
		mOrdered = other.mOrdered;
	}
}
public class PurchaseManager : SystemBase
{
	
	#region Lazy Singleton
	
	private static object mLock = new object();
	private static PurchaseManager mInstance = null;
	/// <summary>
	/// Created lazily under mLock, so concurrent first accesses still build one instance. The first
	/// access also runs the constructor's table load and the native SetupOrderList calls.
	/// </summary>
	public static PurchaseManager Instance
	{
		get
		{
			lock (mLock)
			{
				if (mInstance == null)
				{
					mInstance = new PurchaseManager();
				}
				return mInstance;
			}
		}
	}
	#endregion
	
	private const float TRADE_BETWEEN_TIME = 15f;

	/// <summary>
	/// True while a notify loop runs. During that time UnRegisterNotify queues into mPendingDelList
	/// instead of removing, so list indexes never shift under the loop.
	/// </summary>
	private bool mLockNotify = false;
	public PurchaseManager()
	{
		this.LoadTable();
	}

	private List<IPurchase> mNotifyList = new List<IPurchase>();
	private List<IPurchase> mPendingDelList = new List<IPurchase>();

	/// <summary>
	/// Creates the persistent UICommunicator object, whose Awake registers it as a purchase
	/// listener; DontDestroyOnLoad keeps it and its registration alive across scene loads.
	/// </summary>
	protected override void OnSystemInit ()
	{
		base.OnSystemInit ();

		// Boot Communicator
		GameObject go = new GameObject("UICommunicator");
		go.AddComponent<UICommunicator>();
		GameObject.DontDestroyOnLoad(go);
	}
	
	protected override void OnSystemDestroy ()
	{
		base.OnSystemDestroy ();
		
		if(null != mCommunicator)
		{
			GameObject.DestroyImmediate(mCommunicator.gameObject);
		}
		
		mCommunicator = null;
	}
		/// <summary>
		/// Removes at most one entry: the first one whose code matches and that is marked ordered.
		/// Unordered entries with the same code stay.
		/// </summary>
		private void ClearCode(string code)
		{
			for(int i = 0; i < mListTargetIAPCode.Count; ++i)
			{
				if(mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered)
				{
					mListTargetIAPCode.RemoveAt(i);
					break;
				}
			}
		}
		/// <summary>
		/// Flips the first entry with this code whose flag differs from orderState; if every
		/// matching entry already has that state, nothing changes.
		/// </summary>
		private void UpdateCodeState(string code, bool orderState)
		{
			for(int i = 0; i < mListTargetIAPCode.Count; ++i)
			{
				if(mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered != orderState)
				{
					mListTargetIAPCode[i].mOrdered = orderState;
					break;
				}
			}
		}
	
		/// <summary>
		/// Process_BillResult(string) relies on this to reject results for codes that no OrderItem
		/// or OtherOrderItem call registered.
		/// </summary>
		private bool IsOrderedCode(string code)
		{
			for(int i = 0; i < mListTargetIAPCode.Count; ++i)
			{
				if(mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered == true)
				{
					return true;
				}
			}
	
			return false;
		}
	
		private bool IsVaildCode()
		{
			for(int i = 0; i < mListTargetIAPCode.Count; ++i)
			{
				if(mListTargetIAPCode[i].mOrdered == false)
				{
					return true;
				}
			}
	
			return false;
		}
	
		/// <summary>
		/// Takes the first unsent entry out of the list and returns a copy, or null when every
		/// entry is sent or the list is empty.
		/// </summary>
		private IAPOrderCode GetNotOrder()
		{
			for(int i = 0; i < mListTargetIAPCode.Count; ++i)
			{
				if(mListTargetIAPCode[i].mOrdered == false)
				{
					IAPOrderCode order = new IAPOrderCode(mListTargetIAPCode[i]);
					mListTargetIAPCode.RemoveAt(i);
					return order;
				}
			}
			return null;
		}
		//---------------------------------
	///////////////////////////////////////////////////////

	#region ObserverManager
	public void RegisterNotify(IPurchase notify)
	{
		// Duplicates are ignored, so a listener registered twice still gets each notification
		// once.
		if(!this.mNotifyList.Contains(notify))
		{
			this.mNotifyList.Add(notify);
		}
	}
	public void UnRegisterNotify(IPurchase notify)
	{
		// Outside a notify loop the listener is removed at once; inside one, removal waits for
		// EndNotify.
		if(mLockNotify == false)
		{
			if(this.mNotifyList.Contains(notify))
			{
				this.mNotifyList.Remove(notify);
			}
		}
		else
		{
			if(!this.mPendingDelList.Contains(notify))
			{
				this.mPendingDelList.Add(notify);
			}
		}
	}
	#endregion
	
	///////////////////////////////////////////////////////
	
	private UICommunicator mCommunicator;

	/// <summary>
	/// Keyed by order code (PaymentData.OrderInfo), with one unit per config row.
	/// </summary>
	private Dictionary<string, IAPCodeUnit> mDictIAPCode = new Dictionary<string, IAPCodeUnit>();
	
	/// <summary>
	/// FIFO of valid parsed results waiting for Process_BillResult.
	/// </summary>
	private List<IAPPair> mListIAPResult = new List<IAPPair>();
	/// <summary>
	/// Entries for orders placed and not yet cleared by a result.
	/// </summary>
	private List<IAPOrderCode> mListTargetIAPCode = new List<IAPOrderCode>();
	
	private uint mPurchaseMoney;
	///////////////////////////////////////////////////////
	public IAPCodeUnit GetIAPUnit(int val)
	{
		return GetIAPUnit(GetOrderCode(val));
	}
	public IAPCodeUnit GetIAPUnit (string key)
	{
		if(this.mDictIAPCode.ContainsKey(key))
		{
			return this.mDictIAPCode[key];
		}
		return null;
	}

	/// <summary>
	/// Linear scan for the first unit whose mAction equals val. Because LoadXMLTable sets mAction
	/// from the config key, val 21 finds the code of PaymentData row 21. Returns string.Empty when
	/// nothing matches.
	/// </summary>
	public string GetOrderCode (int val)
	{
		foreach(string key in this.mDictIAPCode.Keys)
		{
			if(this.mDictIAPCode[key] != null && this.mDictIAPCode[key].mAction == val)
			{
				return key;
			}
		}
		return string.Empty;
	}
	private int GetAction(string key)
	{
		if(this.mDictIAPCode.ContainsKey(key))
		{
			return this.mDictIAPCode[key].mAction;
		}
		return 0;
	}
	private IAPCodeUnit GetIAPCode (string key)
	{
		if(this.mDictIAPCode.ContainsKey(key))
		{
			return this.mDictIAPCode[key];
		}
		return null;
	}
	public void OrderItem(int val, Action cancelAction = null,bool isPayPanelShow = false)
	{
		// With isPayPanelShow, the boxed val goes to a TDPayPanel that receives cancelAction and
		// takes over. Otherwise the action value is turned into its code and ordered directly, and
		// cancelAction is not used.
		if (isPayPanelShow)
		{
			TDPayPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDPayPanel>((System.Object)val, null);
			
			if(panel != null)
			{
				panel.CancelAction = cancelAction;
				panel.Show();
			}
		}
		else
		{
			OrderItem (GetOrderCode(val),val);
		}
		
	}

	// Order a item
	public void OrderItem(string code,int val)
	{
		// An unknown action arrives here as an empty code and stops without any notification.
		if(string.IsNullOrEmpty(code))
			return;
		
		IAPCodeUnit unit = GetIAPCode (code);
		
		if(unit == null)
		{
			// debug
			Logger.Error("Missing Code-" + code);
			return;
		}
		// The ordered entry must exist before the native call, because Process_BillResult(string)
		// treats a result for a code without one as an error and reports failure.
		IAPOrderCode ioCode = new IAPOrderCode();
		ioCode.mTargetCode = code;
		ioCode.mOrderType = val;
		ioCode.mOrdered = true;
		mListTargetIAPCode.Add(ioCode);
		//---------
		Logger.Log ("ORDER_UNITY-"+ unit.mAction);
		
		// The native side receives the action value, not the order code.
		SystemCaller.Instance.OrderItem(unit.mAction);

	}
	/// <summary>
	/// Same bookkeeping as OrderItem(string, int); only the native entry point differs.
	/// </summary>
	public void OtherOrderItem(string code,int val)
	{
		if(string.IsNullOrEmpty(code))
			return;
		
		IAPCodeUnit unit = GetIAPCode (code);
		
		if(unit == null)
		{
			// debug
			Logger.Error("Missing Code-" + code);
			return;
		}
		IAPOrderCode ioCode = new IAPOrderCode();
		ioCode.mTargetCode = code;
		ioCode.mOrderType = val;
		ioCode.mOrdered = true;
		mListTargetIAPCode.Add(ioCode);
		
		Logger.Log ("ORDER_UNITY-"+ unit.mAction);
		
		SystemCaller.Instance.OrderByOther(unit.mAction);

	}
	
	// Android code match
	public void ProcessBill(string str)
	{
		// Invalid results skip the queue: one ordered entry is cleared, and listeners hear failure
		// at once if the order code maps to a known unit.
		if(string.IsNullOrEmpty(str))
			return;

		IAPPair pair = new IAPPair(str);
		if(!pair.IsVaild())
		{
			ClearCode(pair.mOrderId);

			NotifyPurchaseFailed(pair.mOrderId);
			return;
		}
		
		// Queue, then drain. Each call handles the head before recursing, so results are processed
		// in arrival order.
		mListIAPResult.Add(pair);
		Process_BillResult();
	}

	// loop
	public void Process_BillResult()
	{
		// Precondition: at least one result is queued, which ProcessBill ensures by adding before
		// calling. The recursion depth grows with the queue length.
		IAPPair pair = mListIAPResult[0];
		
		if(pair.IsVaild())
		{
			Process_BillResult(pair.mOrderId);
		}
		else
		{
			NotifyPurchaseFailed(pair.mOrderId);
		}
		
		// The head is removed only after handling, so the recursive call below finds the next
		// result at index 0.
		mListIAPResult.RemoveAt(0);		// remove
		ClearCode(pair.mOrderId);

		if(mListIAPResult.Count > 0)
		{
			Process_BillResult();
		}

		if(mListTargetIAPCode.Count == 0)
		{
			return;
		}
	}
	
	/// <summary>
	/// Each rejection path clears one ordered entry and reports failure. Only a known, ordered code
	/// reaches the analytics report and the success notification.
	/// </summary>
	private void Process_BillResult(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			NotifyPurchaseFailed(string.Empty);
			return;
		}
		
		if (!this.mDictIAPCode.ContainsKey(str))
		{
			ClearCode(str);
			NotifyPurchaseFailed(str);
			return;
		}
		if (!this.IsOrderedCode(str))
		{
			Debug.LogError("Error Bill");
			
			ClearCode(str);
			NotifyPurchaseFailed(str);
			return;
		}
		
		IAPCodeUnit unit = GetIAPCode (str);	// 获得codeUnit
		
		if(unit == null)
		{
			Debug.LogError("Error Bill");
			ClearCode(str);
			NotifyPurchaseFailed(str);
			return;
		}

        // mPrice is divided by 100.0 for the analytics report, so a price of 600 is reported as
        // 6.0, together with the native pay source and the gift name.
        SystemCaller.Instance.PayMent(unit.mPrice / 100.0, SystemCaller.Instance.PaySource(), unit.mGiftName);
        Logger.Error("((int)unit.mAction).ToString()" + ((int)unit.mAction).ToString()+ "--------" + unit.mGiftName + "=================" + unit.mPrice);
        switch ((int)unit.mAction)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            default:
               
                break;
        }
		// Listeners receive the unit's mAction, which is the PaymentData key.
		NotifyPurchaseSuccessed(unit.mCode);
	}
	
	private void NotifyPurchaseSuccessed(string purchaseCode)
	{
		// Codes without a unit notify nobody. BeginNotify and EndNotify bracket the loop so
		// listeners may unregister during it.
		IAPCodeUnit unit = GetIAPUnit(purchaseCode);
		if(unit != null)
		{
			BeginNotify();
			for (int i = 0; i < this.mNotifyList.Count; i++)
			{
				this.mNotifyList[i].onPurchaseSuccessed((int)unit.mAction);
			}
			EndNotify();
		}
	}
	
	private void NotifyPurchaseFailed(string purchaseCode)
	{
		// Same gating as success: a code missing from the table produces no failure callback.
		IAPCodeUnit unit = GetIAPUnit(purchaseCode);
		if(unit != null)
		{
			BeginNotify();
			for(int i = 0; i < this.mNotifyList.Count; i++)
			{
				this.mNotifyList[i].onPurchaseFailed();
			}
			EndNotify();
		}
	}
	
	private void LoadTable()
	{
		LoadXMLTable();
	}
	
	private void BeginNotify()
	{
		this.mLockNotify = true;
	}
	private void EndNotify()
	{
		// Applies the unregistrations queued during the loop, then empties the pending list.
		this.mLockNotify = false;

		if(this.mPendingDelList.Count > 0)
		{
			for(int i = 0; i < mPendingDelList.Count; ++i)
			{
				if(this.mNotifyList.Contains(mPendingDelList[i]))
				{
					this.mNotifyList.Remove(mPendingDelList[i]);
				}
			}
			this.mPendingDelList.Clear();
		}
	}
	private void LoadXMLTable()
	{
		// For each PaymentData row, registers it with the native order list (gift name used as
		// both name and description) and stores a unit keyed by OrderInfo. Dictionary.Add throws
		// if two rows share an OrderInfo, and that exception leaves the constructor.
		foreach(var data in ConfigDataT<PaymentData>.dataMap)
		{
			SystemCaller.Instance.SetupOrderList(data.Key,ConfigDataT<PaymentData>.dataMap[data.Key].GiftName,ConfigDataT<PaymentData>.dataMap[data.Key].GiftName,ConfigDataT<PaymentData>.dataMap[data.Key].OrderInfo,ConfigDataT<PaymentData>.dataMap[data.Key].Price);
			
			IAPCodeUnit unit = new IAPCodeUnit();
			unit.mGiftName = ConfigDataT<PaymentData>.dataMap[data.Key].GiftName;
			unit.mPrice = ConfigDataT<PaymentData>.dataMap[data.Key].Price;
			unit.mAction = data.Key;
			unit.mCode = ConfigDataT<PaymentData>.dataMap[data.Key].OrderInfo;
			
			mDictIAPCode.Add (unit.mCode,unit);
		}
	}
}
