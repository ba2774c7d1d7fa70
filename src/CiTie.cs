/*
 * Returns the magnet duration and gold multiple for the current magnet level and drops the
 * probability that StoreManager also supplies.
 */
using UnityEngine;

public class CiTie : MonoBehaviour
{
	private StoreManager StoreMgrIns;
	
	public void GetCiTieInfo(out int otime, out int omultiple)
	{
		if(StoreMgrIns==null)
			StoreMgrIns = StoreManager.GetInstance();
		int Time=0,Multiple=0,Probability=0;
		StoreMgrIns.GetCiTieInfo(out Time,out Probability,out Multiple);
		otime = Time;
		omultiple = Multiple;
	}
}
