/*
 * Returns the treasure-chest count for the current chest level, getting StoreManager lazily.
 */
using UnityEngine;

public class BaoXiang : MonoBehaviour
{
	private StoreManager StoreMgrIns;
	
	public int  GetGoldCount()
	{
		if(StoreMgrIns==null)
			StoreMgrIns = StoreManager.GetInstance();
		int GoldCount,probability;
		StoreMgrIns.GetBaoXiangInfo(out probability,out  GoldCount);
		return GoldCount;
	}
}
