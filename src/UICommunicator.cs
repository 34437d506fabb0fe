/*
 * Receives billing results from the native layer and turns purchase outcomes into game rewards.
 * One persistent instance, created by PurchaseManager.OnSystemInit, registers itself as a
 * PurchaseManager listener. The PayOrder overloads record which shop entry or role is being
 * bought, plus an optional confirm callback, and then start the order. onPurchaseSuccessed uses
 * that record and the payment type to grant items and show the reward panel, while
 * onPurchaseFailed resets the record and resumes game time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UICommunicator : MonoBehaviour, IPurchase {

	public static UICommunicator instance;

	void Awake()
	{
		// Only the first instance registers; later copies destroy themselves, so each result
		// reaches one listener and rewards aren't granted twice.
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);

			// Register event
			PurchaseManager.Instance.RegisterNotify(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	public void OnBillingFinish(string str)
	{
		// Hands the raw result string (order code and trade id joined by '@') to
		// PurchaseManager.ProcessBill.
		PurchaseManager.Instance.ProcessBill(str);
	}
	void OnDestory()
	{
		PurchaseManager.Instance.UnRegisterNotify(this);
	}

	/* Export functions */

	// Notify
	private int PayID;
	/// <summary>
	/// PayID holds the TDShopData key, or weapon id, of the pending purchase and is 0 when none is
	/// pending; RoleID is set only by the weapon overload.
	/// </summary>
	private int RoleID;
	private Action confrimAction;
	public void PayOrder(int shopID,int PaymentID, Action action = null,Action cancelAction = null)
	{
		// PayID must be set before ordering because the success callback reads it. A null action
		// keeps any earlier confirm callback. Whether a pay panel opens comes from the Java switch
		// setOrderShow.
		PayID = shopID;
		if(action!=null)
		{
			confrimAction = action;
		}

		PurchaseManager.Instance.OrderItem(PaymentID,cancelAction,SystemCaller.Instance.setOrderShow());
	}
	public void PayOrder(int shopID,int PaymentID, bool BtnOrderType, Action action = null,Action cancelAction = null)
	{
		// Same as above, except the caller decides whether the pay panel opens.
		PayID = shopID;
		if(action!=null)
		{
			confrimAction = action;
		}
		
		PurchaseManager.Instance.OrderItem(PaymentID,cancelAction, BtnOrderType);
	}
	//购买武器
	public void PayOrder(int roleID ,Action action = null ,Action cancelAction = null)
	{
		// PayID takes the role's weapon id so the success check against 0 passes. When
		// OSneeds_Function returns 1, roles 1101 to 5101 map to payments 21 to 25 (3101 gives 23)
		// and other roles order nothing; otherwise every role uses payment 11.
		RoleID = roleID;
        PayID = ConfigDataT<TDRoleData>.dataMap[RoleID].weaponId;
		if(action!=null)
		{
			confrimAction = action;
		}
		//为 1 时购买武器计费点走old版本计费点
        if (SystemCaller.Instance.OSneeds_Function() == 1)
	    {
            switch (RoleID)
            {
                case 1101:
                    PurchaseManager.Instance.OrderItem(21, cancelAction, SystemCaller.Instance.setOrderShow());
                    break;
                case 2101:
                    PurchaseManager.Instance.OrderItem(22, cancelAction, SystemCaller.Instance.setOrderShow());
                    break;
                case 3101:
                    PurchaseManager.Instance.OrderItem(23, cancelAction, SystemCaller.Instance.setOrderShow());
                    break;
                case 4101:
                    PurchaseManager.Instance.OrderItem(24, cancelAction, SystemCaller.Instance.setOrderShow());
                    break;
                case 5101:
                    PurchaseManager.Instance.OrderItem(25, cancelAction, SystemCaller.Instance.setOrderShow());
                    break;
                default:
                    break;
            }
	    }
        else
	    {
            PurchaseManager.Instance.OrderItem(11, cancelAction, SystemCaller.Instance.setOrderShow());
        }

	}
	//退出游戏计费点，用于计费失败时点击取消调用，表示不发货
	public void CancelQuit()
	{
		TimeManager.Instance.GameResume();
	}

	public void onPurchaseSuccessed(int type)
	{
        // type is the unit's mAction, which is the PaymentData key. PayID 0 means no PayOrder is
        // pending, so nothing is granted or shown.
        if (PayID == 0)
        {
            return;
        }
        Dictionary<int, int> itemDic = new Dictionary<int, int>();
        Dictionary<int, int> rewardItemDic = new Dictionary<int, int>();
        var roleHandle = DataCenter.Instance.RoleDataHandle;
        var playerData = DataCenter.Instance.PlayerData;
        // The configured price is added to TDAmount for every type that passes the PayID check,
        // before the switch runs.
        playerData.TDAmount += ConfigDataT<PaymentData>.dataMap[type].Price;
        //购角色枪
        switch (type)
        {
            case 11:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                {   
                    // Weapon payments grant the weapon of the RoleID stored by the weapon
                    // PayOrder, raise its equipment level by 1 and set it as that role's weapon.
                    itemDic.Add(ConfigDataT<TDRoleData>.dataMap[RoleID].weaponId, 1);
                    roleHandle.AddEquipmentLevel(ConfigDataT<TDRoleData>.dataMap[RoleID].weaponId, 1);
                    roleHandle.RoleWeaponStateDic[RoleID] = ConfigDataT<TDRoleData>.dataMap[RoleID].weaponId;
                    DataCenter.Instance.RoleDataHandle = roleHandle;
                    break;
                }
            case 12://解锁所有枪
                {
                    roleHandle.UnlockAllWeapon();

                    DataCenter.Instance.RoleDataHandle = roleHandle;
                    break;
                }
            case 9://解锁所有角色
                {
                    roleHandle.UnlockAllRole(null);

                    DataCenter.Instance.RoleDataHandle = roleHandle;
                    break;
                }
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 14: //mark1
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 1001:
            case 1002:
            case 1003:
            case 1004:
            case 1005:
            case 1006:
            case 1007:
            case 1008:
            case 1009:
            case 1010:
                {
                    // Shop payments add every getItem and rewardItem entry of TDShopData row PayID
                    // to the player, summing counts per item id into the two dictionaries that the
                    // reward panel shows.
                    for (var iter = ConfigDataT<TDShopData>.dataMap[PayID].getItem.GetEnumerator(); iter.MoveNext(); )
                    {
                        playerData.AddProp(iter.Current.Key, iter.Current.Value);
                        if (itemDic.ContainsKey(iter.Current.Key))
                        {
                            itemDic[iter.Current.Key] += iter.Current.Value;
                        }
                        else
                        {
                            itemDic.Add(iter.Current.Key, iter.Current.Value);
                        }
                    }
                    for (var iter = ConfigDataT<TDShopData>.dataMap[PayID].rewardItem.GetEnumerator(); iter.MoveNext(); )
                    {
                        playerData.AddProp(iter.Current.Key, iter.Current.Value);
                        if (rewardItemDic.ContainsKey(iter.Current.Key))
                        {
                            rewardItemDic[iter.Current.Key] += iter.Current.Value;
                        }
                        else
                        {
                            rewardItemDic.Add(iter.Current.Key, iter.Current.Value);
                        }
                    }
                    if (type == 14)//mark1
                    {
                        PlayerData temp = DataCenter.Instance.PlayerData;
                        if (temp.TDShopIDDict.ContainsKey(24))
                        {
                            temp.TDShopIDDict.Remove(24);
                        }
                        DataCenter.Instance.PlayerData = temp;
                    }
                    break;
                }
        }

        // The panel receives the confirm callback before the field is cleared below. Types outside
        // the switch reach here with empty dictionaries.
        TDGetPropContextInfo data1 = new TDGetPropContextInfo(itemDic, rewardItemDic, confrimAction, false, "Image/TDIcons/GetPanelTitle");
        TDGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(data1, null);
        if (panel != null)
        {
            panel.Show();
        }
        // Resetting PayID makes a repeated success callback grant nothing.
        PayID = 0;
        if(confrimAction!=null)
		{
			confrimAction = null;
		}
	}

	public void onPurchaseFailed()
	{
		// Clears the pending purchase and resumes game time; the confirm callback is dropped
		// without being called.
		PayID = 0;
		TimeManager.Instance.GameResume ();
		
		if(confrimAction!=null)
		{
			confrimAction = null;
		}
	}
}
