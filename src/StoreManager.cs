/*
 * Keeps the store upgrade rules in one shared object. Levels are read from and saved to
 * DataManager, prices and effects come from AppConfigs tables, and each successful purchase is
 * reported through PrineRix. Effect tables are indexed by the level itself (0 to 5), while
 * price tables are indexed by level-1, because a price belongs to the level being bought (1 to 5).
 */
using UnityEngine;

public class StoreManager
{
	public const int  StoreMaxLevel = 6;
	
	private static StoreManager Instance;
	private DataManager DataMgrIns;
	
	
	private StoreManager()
	{
		DataMgrIns = DataManager.GetInstance();
	}
	public static StoreManager GetInstance()
	{
		// Locks on the type, so concurrent first calls still create only one instance.
		lock(typeof(StoreManager))
		{
			if(Instance == null)
				Instance = new StoreManager();
			return Instance;
		}
	}
	
	public int GetLevel(StoreItemType itemtype)
	{
		return DataMgrIns.GetStoreLevel(itemtype);
	}
	
	public void GetCiTieInfo(out int time, out int probability, out int multiple)
	{
		int Level = GetLevel(StoreItemType.CiTie);
		
		time = AppConfigs.Store_CiTieTime[Level];
		probability = AppConfigs.Store_CiTieProbability[Level];
		multiple = AppConfigs.Store_CiTieGoldMultiple[Level];
		
	}
	
	public void GetBaoXiangInfo(out int probability, out int count)
	{
		int Level = GetLevel(StoreItemType.BaoXiang);
		probability = AppConfigs.Store_BaoXiangProbability[Level];
		count = AppConfigs.Store_BaoXiangCount[Level];
	}
	
	public bool BuyLevel(StoreItemType itemtype,int newlevel)
	{
		// Gold is taken from DataManager.TotalGoldCount before the new level is saved and logged;
		// when the purchase fails, neither the gold nor the level changes.
		int totalcoin = DataManager.TotalGoldCount;
		if(newlevel < StoreMaxLevel)
		{
			int Pay = GetLevelPay(itemtype,newlevel);  //购买新等级的需要付的金币数
			if(totalcoin >= Pay)	
			{
				DataManager.TotalGoldCount -= Pay;
				DataMgrIns.SaveStoreLevel(itemtype,newlevel);				
								
				LogEventPay(itemtype,Pay);
				return true;
			}
		}
		return false;		//当前级别不能购买
	}
	
	public int GetLevelPay(StoreItemType itemtype,int level)
	{
       
		// Levels of StoreMaxLevel or higher, and unknown item types, cost 0.
		if(level < StoreMaxLevel)
		{
			if(itemtype == StoreItemType.BaoXiang)
			{
				return AppConfigs.Store_Pays_BaiBaoXiang[level-1];
			}else if(itemtype == StoreItemType.CiTie)
			{
				return AppConfigs.Store_Pays_CiTie[level-1];
			}else if(itemtype == StoreItemType.HongJinBi)
			{
				return AppConfigs.Store_Pays_HongJinBi[level-1];
			}else if(itemtype == StoreItemType.XueLiang)
			{
				return AppConfigs.Store_Pays_XueLiang[level-1];
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Each upgrade is reported twice: as a koodata gold event and as a kootga purchase of one
	/// unit.
	/// </summary>
	public void LogEventPay(StoreItemType itemtype,int pay)
	{
		if(itemtype == StoreItemType.BaoXiang)
		{
			PrineRix.Intance().TordevikDataOnEvent("gold","consumebyupgradeBOX",pay.ToString());
			PrineRix.Intance().OnPurchase("consumebyupgradeBOX", 1, pay);
		}else if(itemtype == StoreItemType.CiTie)
		{
			PrineRix.Intance().TordevikDataOnEvent("gold","consumebyupgradeSkill",pay.ToString());
			PrineRix.Intance().OnPurchase("consumebyupgradeSkill", 1, pay);
		}else if(itemtype == StoreItemType.HongJinBi)
		{
			PrineRix.Intance().TordevikDataOnEvent("gold","consumebyupgradeMoney",pay.ToString());
			PrineRix.Intance().OnPurchase("consumebyupgradeMoney", 1, pay);
		}else if(itemtype == StoreItemType.XueLiang)
		{
			PrineRix.Intance().TordevikDataOnEvent("gold","consumebyupgradeHP",pay.ToString());
			PrineRix.Intance().OnPurchase("consumebyupgradeHP", 1, pay);
		}
	}
	
	/// <summary>
	/// Picks the red-coin table. index becomes the largest i, no higher than the red-coin level,
	/// whose meter threshold CurrentMeter exceeds; at level 2, for example, only tables 0 to 2 can
	/// be chosen. Table 0 is used when there is no Statistics3d or when no threshold is passed.
	/// </summary>
	public int[] GetRedGoldConfig()
	{
		int Level = GetLevel(StoreItemType.HongJinBi);
		Statistics3d statis=  Statistics3d.Instance;
		if(statis == null)
			return AppConfigs.JinBiConfigs0;
		int meter = statis.CurrentMeter;
		int index = 0;
		for(int i=0;i<AppConfigs.JinBiConfiMeters.Length;++i)
		{
			if(Level>=i)
			{
				if(meter > AppConfigs.JinBiConfiMeters[i])
				{
					index = i;
				}
			}
		}
		switch(index)
		{
		case 1:
			return AppConfigs.JinBiConfigs1;
		case 2:
			return AppConfigs.JinBiConfigs2;
		case 3:
			return AppConfigs.JinBiConfigs3;
		case 4:
			return AppConfigs.JinBiConfigs4;
		case 5:
			return AppConfigs.JinBiConfigs5;
		}
		return AppConfigs.JinBiConfigs0;
	}

    /// <summary>
    /// Returns the health bonus for the current health level, with the level used directly as the
    /// table index.
    /// </summary>
    public int getXueLianginfo()
    {
        int Level = GetLevel(StoreItemType.XueLiang);
        return AppConfigs.Store_Xueliang[Level];
    }
}
