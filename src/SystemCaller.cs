/*
 * Wraps calls from Unity into the Android Java layer and the Umeng analytics plugin. The
 * constructor resolves the current activity through UnityPlayer, plus two Java helper classes, and
 * swallows any failure, so off Android the fields stay null. Most methods then call a named Java
 * method on the activity and fall back to a built-in default when the activity is missing. Some
 * also catch Java exceptions, while others let them reach the caller. PurchaseManager uses this
 * class to register products, start orders and report payments, and UI code reads its feature
 * switches and price-point ids.
 */
using UnityEngine;

public class SystemCaller : SingletonNoMono<SystemCaller> {
    // Android
    private AndroidJavaClass mJavaClass;
    private AndroidJavaObject mJavaObject;
    private AndroidJavaClass mOrderListClass;
    private AndroidJavaClass mUmengClass;
    public SystemCaller ()
    {
        // All lookups share one try block, so if an earlier one throws, the later fields stay null
        // too; a missing UnityPlayer class leaves all four unset.
        try
        {
            mJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mJavaObject = mJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            mOrderListClass = new AndroidJavaClass("com.Unity.Purchase.OrderItemMap");
            mUmengClass = new AndroidJavaClass("com.Funny.UMeng_SDK");
        }
        catch
        {
        }
    }
	public int BTOffice()
	{
		return 0;
	}
	public bool MainPanelBuyWeapon()
	{
		// There is no try/catch here, unlike OSneeds_Function: a Java-side exception reaches the
		// caller, and false is returned only when there is no activity.
		bool show = false;
		if(mJavaObject != null)
			{
				show = mJavaObject.Call<bool>("MainPanel_Buy_Weapon");
			}

		return show;
	}
    
    //OSneeds_Function
    public int OSneeds_Function()
    {
        // Stays 1 when there is no activity or the call throws; UICommunicator treats 1 as the
        // case that uses weapon payments 21 to 25.
        int index = 1;
        try
        {
            if (mJavaObject != null)
            {
                index = mJavaObject.Call<int>("OSneeds_Function");
            }
        }
        catch
        {
            
        }
        return index;

    }
    public void SetupOrderList(int orderType,string orderName,string desc,string orderNum,long prices)
    {
        // Called once per PaymentData row from PurchaseManager.LoadXMLTable; does nothing when the
        // order-list class could not be loaded.
        try
        {
            if (mOrderListClass != null)
            {
                mOrderListClass.CallStatic("SetOrderUnit", orderType, orderName, desc, orderNum, prices);
            }
        }
        catch
        {

        }
    }
    public void OrderItem(int action)
    {
        // Failures are swallowed, so an order that never reaches Java produces no billing result
        // and no callback.
        try
        {
            if (mJavaObject != null)
            {
                mJavaObject.Call("Order", action);
            }
        }
        catch
        {

        }
       
    }
    public void OrderByOther(int action)
    {
        try
        {
            if (mJavaObject != null)
            {
                mJavaObject.Call("OrderByOther", action);
            }
        }
        catch
        {

        }
        
    }
    //本金外点击购买
    public bool setOrderShow()
    {
        // Static call through the activity object. UICommunicator passes the result as OrderItem's
        // isPayPanelShow, so true routes purchases through the pay panel.
        bool show = false;
        try
        {
            if (mJavaObject != null)
            {
                show = mJavaObject.CallStatic<bool>("setOrderShow");
            }
        }
        catch
		{
            
       }
       return show;
    }
    public int setDiscount()
    {
        // 9 is kept when there is no activity or the call throws.
        int discount = 9;
        try
        {
            if (mJavaObject != null)
            {
                discount = mJavaObject.CallStatic<int>("setDiscount");
            }
        }
        catch
		{
            
        }

        return discount;
    }
    /// <summary>
    /// 购买商品的方法名
    /// </summary>
    /// <returns></returns>
    public int Buy_Function()
    {
        // Not wrapped in try/catch; the default 1 is returned only when there is no activity.
        int index = 1;
        if(mJavaObject != null)
            {
                index = mJavaObject.Call<int>("Buy_Function");
            }

        return index;
    }
	public bool BtnSpaceBig()
	{
		bool show = false;
		if(mJavaObject != null)
		{
			show = mJavaObject.Call<bool>("BtnSpaceBig");
		}
		return show;
	}
	public bool BtnCloseHUD()
	{
		bool show = false;
		if(mJavaObject != null)
		{
			show = mJavaObject.Call<bool>("BtnCloseHUD");
		}
		return show;
	}
	public bool PriceHUD()
	{
		bool show = false;
		if(mJavaObject != null)
		{
			show = mJavaObject.Call<bool>("PriceHUD");
		}
		return show;
	}

	/// <summary>
	/// 大礼包自动弹出
	/// </summary>
	public int GiftPopUp_Function()
	{
		int index=2; 	
		if(mJavaObject != null)
			{
				
				index = mJavaObject.Call<int>("setShowPackage");
			}

		return index;	
	}
    /// <summary>
    /// 通行证选择弹框计费点
    /// </summary>
    /// <returns></returns>
    public int PassSelectPopUpGift1()
    {
        // Each of these price-point queries returns its hard-coded index when there is no activity
        // and, with no try/catch, passes Java exceptions on to the caller.
        int index = 25;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("PassSelectPopUpGift1");
        }
        return index;
    }
    /// <summary>
    /// 通行证选择副本计费点
    /// </summary>
    /// <returns></returns>
    public int PassSelectPopUpGift2()
    {
        int index = 25;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("PassSelectPopUpGift2");
        }
        return index;
    }
    /// <summary>
    /// 装备弹框计费点
    /// </summary>
    /// <returns></returns>
    public int EquipmentPopUpGift1()
    {
        int index = 25;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("EquipmentPopUpGift1");
        }
        return index;
    }
    /// <summary>
    /// 装备副本计费点
    /// </summary>
    /// <returns></returns>
    public int EquipmentPopUpGift2()
    {
        int index = 25;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("EquipmentPopUpGift2");
        }
        return index;
    }
    /// <summary>
    /// 角色计费点1
    /// </summary>
    /// <returns></returns>
    public int RolePopUpGift1()
    {
        int index = 25;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("RolePopUpGift1");
        }
        return index;
    }
    /// <summary>
    /// 角色计费点2
    /// </summary>
    /// <returns></returns>
    public int RolePopUpGift2()
    {
        int index = 25;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("RolePopUpGift2");
        }
        return index;
    }
    /// <summary>
    /// 奇数关卡双倍计费点
    /// </summary>
    /// <returns></returns>
    public int PassEvenPopUpGift()
    {
        int index = 29;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("PassEvenPopUpGift");
        }
        return index;
    }
    /// <summary>
    /// 偶数关卡双倍计费点
    /// </summary>
    /// <returns></returns>
    public int PassOddPopUpGift()
    {
        int index = 0;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("PassOddPopUpGift");
        }
        return index;
    }
    /// <summary>
    /// 退出游戏计费点
    /// </summary>
    /// <returns></returns>
    public int QuitPopUpGift()
    {
        int index = 0;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("QuitPopUpGift");
        }
        return index;
    }
    /// <summary>
    /// 游戏内弹出计费点
    /// </summary>
    /// <returns></returns>
    public int InGamePopUpGift()
    {
        int index = 0;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("InGamePopUpGift");
        }
        return index;
    }
    /// <summary>
    /// 主界面弹框天赋
    /// </summary>
    /// <returns></returns>
    public int MainPanelPopUpGift()
    {
        int index = 25;
        if (mJavaObject != null)
        {

            index = mJavaObject.Call<int>("MainPanelPopUpGift");
        }
        return index;
    }
	public bool Lottery_Function()
	{
		// Defaults to true, unlike the other switches here, so the lottery shows when there is no
		// activity.
		bool show = true;
		if(mJavaObject != null)
			{
				
				show = mJavaObject.Call<bool>("setShowRandomAward");
			}
		return show;
	}
    
    public void PayMent(double money, int source, string name)
    {
        try
        {
            // source is cast to Umeng.GA.PaySource; any exception from the plugin is swallowed, so
            // reporting does not interrupt the purchase flow.
            Umeng.GA.Pay(money, (Umeng.GA.PaySource)source, name, 1, 0);
        }
        catch
        {
        }
    }
    
    public void OnEvent(string eventname, string key, string value)
    {
        try
        {
        }
        catch
        {
        }
    }

    public string ChannelId()
    {
        // A fixed name is returned when there is no activity; InitUMeng passes the result as the
        // analytics channel.
        string id = "App Store";
        if (mJavaObject != null)
        {
            id = mJavaObject.CallStatic<string>("ChannelId");
        }
        return id;
    }

    public void InitUMeng()
    {
        // Starts Umeng analytics with the channel from ChannelId, then turns plugin logging off.
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", SystemCaller.Instance.ChannelId());
        Umeng.Analytics.SetLogEnabled(false);
    }

    public int PaySource()
    {
        // The initial 1 is always overwritten by the Java value; PurchaseManager passes the result
        // to PayMent.
        int source = 1;
        source = mJavaObject.CallStatic<int>("PaySource");
        return source;
    }
	/// <summary>
	/// 更多游戏按钮控制开关
	/// </summary>
	public bool MoreGameShow()
	{
		bool show = false;
		try
		{
			if(mJavaObject != null)
			{
				show = mJavaObject.Call<bool>("MoreGameShow");
			}
		}
		catch
		{
		}
		return show;
	}

	/// <summary>
	/// 更多游戏-SDK控制
	/// </summary>
	public bool MoreGame_Function()
	{
		bool show = false;
		try
		{
			if(mJavaObject != null)
			{
				show = mJavaObject.Call<bool>("setMoreGame");
			}
		}
		catch
		{
			
		}
		return show;
	}
	/// <summary>
	/// 更多游戏-SDK控制
	/// </summary>
	public void MoreGameStart_Function()
	{
		try
		{
		}
		catch
		{
			
		}
	}
	public string AboutInfo()
	{
		// The built-in text is the fallback: with no activity, the call below throws inside the
		// try and the catch keeps this text.
		string info = "游戏名称：土豆侠之天机变\n" +
			"游戏类型：休闲益智\n" +
			"游戏公司：星河信息科技有限公司\n" +
			"客服电话：55501234\n" +
			"免责申明：本游戏版权归远帆网络科技有限公司所有，游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场，炫彩互动（中国电信）对此不承担任何法律责任";
		try
		{
			info = mJavaObject.Call<string>("AboutInfo");
		}
		catch
		{
			
		}
		return info;
	}




    //---------------------
    // Invoke by UI Panel
    //---------------------
    public void ExchangeCode(string action)
    {
        // Sends the redeem code to Java; errors are swallowed.
        try
        {
            if (mJavaObject != null)
                {
                    mJavaObject.Call("SendRedeemCode", action);
                }
        }
        catch
        {
        }
    }
	/// <summary>
	/// 是否显示兑换码按钮/
	/// </summary>
	/// /// <returns><c>true</c>, if set was exchanged, <c>false</c> otherwise.</returns>
	public bool ExchangeShow()
	{
		bool show = false;
		try
		{
			if(mJavaObject != null)
			{
				show = mJavaObject.Call<bool>("ExchangeShow");
			}
		}
		catch
		{
			show = false;
		}
		return show;
	}
    public void QuitGame()
    {
		// Java decides through setExitGame whether its own exit runs. When it declines, when there
		// is no activity, or when any call throws, the in-game quit panel is shown instead.
		try{
			if(mJavaObject != null && mJavaObject.Call<bool>("setExitGame"))
			{
				mJavaObject.CallStatic("ExitGame");
			}
			else
			{
				ShowQuitPanel();
			}
		}
		catch
		{
			ShowQuitPanel();
		}       
    }

    private void ShowQuitPanel()
    {
        // Opens TDQuitPanel in the current game state if it can be created.
        TDQuitPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDQuitPanel>(null, null);

        if (panel != null)
        {
            panel.Show();
        }
    }

}
