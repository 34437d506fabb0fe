/*
 * Reads lottery settings through a lazily created singleton and parses its colon- and
 * bar-separated columns on each request.
 */
using System.Collections.Generic;
using System.Linq;

public class LuckDrawStruct : AbstractStruct
{
	public LuckDrawStruct(){}
	public int id {get; set;}
	public int num {get; set;}
	public int randNum {get; set;}
}
 
public class LotterySystemData : IData
{
	public static readonly string fileName;

	private List<LuckDrawStruct> mRewardList;
	
	static LotterySystemData instance;

	private LotterySystemData()
	{
		InitData("Data/LotterySystemData");
	}

	public static LotterySystemData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LotterySystemData();
			}
			return instance;
		}
	}

	public void RefreshData()
	{
		InitData("Data/LotterySystemData");
	}
	
	public int GetAllRandom(int id)
	{
		// int.Parse throws if the AllRandom cell is not an integer.
		return int.Parse(GetProperty("AllRandom", id));
	}
	
	public string[] GetRole(int id)
	{
		return GetProperty("Role", id).Split('|');
	}
	
	public string[] GetConsume(int id)
	{
		return GetProperty("Consume", id).Split(':');
	}
	
	/// <summary>
	/// Each call builds a fresh list and stores it in mRewardList, replacing the previous one. For
	/// example, "1001:2:50|1002:1:30" gives two entries: id 1001, num 2, randNum 50, then id 1002,
	/// num 1, randNum 30.
	/// </summary>
	public List<LuckDrawStruct> GetLotteryReward(int id)
	{
		string item = GetProperty("Item", id);
		mRewardList = new List<LuckDrawStruct>();
		string[] entries = item.Split('|');
		for (int i = 0; i < entries.Count(); i++)
		{
			string[] itemInfo = entries[i].Split(':');
			LuckDrawStruct stru = new LuckDrawStruct();
			stru.id = int.Parse(itemInfo[0]);
			stru.num = int.Parse(itemInfo[1]);
			stru.randNum = int.Parse(itemInfo[2]);
			mRewardList.Add(stru);
		}
		return mRewardList;
	}
}
