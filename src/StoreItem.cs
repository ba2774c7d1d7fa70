/*
 * Draws one store item's next-level price with NumberShow once, at Start. It does nothing while
 * StoreMgr is null and draws 0 at the top level.
 */
using UnityEngine;
using WyrmTale;

public class StoreItem : MonoBehaviour 
{	
	public AndroidPlugins AndroidPlugin;

	public StoreItemType CurrentItemType;
	public StoreManager	StoreMgr;
	
	public GameObject NumberStartPosition;
	public NumberShow NumberShowIns;
	
	void Start()
	{
		StoreMgr = StoreManager.GetInstance();
		SetCurrentLevelInfo();

	}
	
	public void SetCurrentLevelInfo()
	{
		if(StoreMgr == null) return;
		int level = StoreMgr.GetLevel(CurrentItemType);
		for(int i=0;i<level;++i)
		{
		}
		int Pay = StoreMgr.GetLevelPay(CurrentItemType,level+1); 
		NumberShowIns.DrawNumbers_DefaultPos(Pay);
	}
}
