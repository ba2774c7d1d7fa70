/*
 * Drives the store screen. The four Buy buttons route to buyItem, which raises one item by one
 * level through StoreManager and then refreshes the gold label, the sound and that item's row;
 * reset redraws all four rows. StoreMgr is fetched lazily in SetCurrentLevelInfo, so reset, which
 * Store calls on enable, has to run before any purchase.
 */
using UnityEngine;
using WyrmTale;

public class StoreControl : MonoBehaviour 
{
	public MusicManager musicManager;
		
	public AndroidPlugins AndroidPlugin;


	private StoreManager StoreMgr;
	
	public UILabel TotalGoldCount;
	
	public UISprite BloodLevelSprite;
	public UILabel BloodCost;
	public UISprite BloodDescribe;
	
	public UISprite JewelLevelSprite;
	public UILabel JewelCost;
	public UISprite JewelDescribe;
	
	
	public UISprite MagnetLevelSprite;
	public UILabel MagnetCost;
	public UISprite MagnetDescribe;
	
	
	public UISprite CoinsLevelSprite;
	public UILabel CoinsCost;
	public UISprite CoinsDescribe;

	public  static StoreControl Instance;
	public Player player;
    /// <summary>
    /// Pixel width of one level step in the level bars; level 3 gives a bar 81 wide.
    /// </summary>
    private int SpriteWidth = 27;            
    
    void Awake()
    {
        Instance = this;
    }

	public void 	BuyBaoxiang()
	{
		buyItem(StoreItemType.BaoXiang);

	}

	public void 	BuyCitie()
	{
		buyItem(StoreItemType.CiTie);

	}

	public void 	BuyHongjinbi()
	{
		buyItem(StoreItemType.HongJinBi);

	}

	public void		BuyXueliang()
	{
		buyItem(StoreItemType.XueLiang);
		
	}
	
	private void buyItem(StoreItemType CurrentItemType)
	{
		int level = StoreMgr.GetLevel(CurrentItemType);
		// Levels stop at StoreMaxLevel-1, which is 5; at that level a click only plays the button
		// sound.
		if(level<StoreManager.StoreMaxLevel-1)
		{
			bool success = StoreMgr.BuyLevel(CurrentItemType,level+1);
			if(success)
			{        
                // A level of 4 means this purchase reached the top level 5, so the full-upgrade
                // achievement counter is advanced and copied into DataManager.
                if(level == StoreManager.StoreMaxLevel-2)
				{
					player.AddCounts(player.RiseFullAbility_Ach, out player.RiseFullAbility_Ach);
					DataManager.RiseFullAbility_Ach = player.RiseFullAbility_Ach;
				}
				UpdateTotalGoldCount();
				musicManager.PlayBuyItemSuccess();
				SetCurrentLevelInfo(CurrentItemType);
			}else
			{
				// The level check above leaves a lack of gold as the only reason BuyLevel can fail
				// here, so the buy-gold form is offered.
				musicManager.PlayBuyItemFalse();
				SystemControl.Instance.ShowBuyGoldDirectForm();
			}
		}else
		{
			musicManager.PlayStoreBtnClick();
		}
			
	}
	
	public void SetCurrentLevelInfo(StoreItemType CurrentItemType)
	{
		if(StoreMgr == null)
			StoreMgr = StoreManager.GetInstance();
		int level = StoreMgr.GetLevel(CurrentItemType);
		// Shows the price of the next level; at level 5 GetLevelPay receives 6 and returns 0, so
		// the cost reads 0.
		int Pay = StoreMgr.GetLevelPay(CurrentItemType,level+1); 
		switch(CurrentItemType)
		{
			case StoreItemType.BaoXiang:
                JewelLevelSprite.width = SpriteWidth * level;


				JewelCost.text = Pay.ToString();				
				// Description sprites are named by the item letter and the next level, e.g. "B4"
				// at chest level 3.
				JewelDescribe.spriteName = "B" + (level+1).ToString();
			break;
			case StoreItemType.CiTie:				
                MagnetLevelSprite.width = SpriteWidth * level;

                MagnetCost.text = Pay.ToString();		
				MagnetDescribe.spriteName = "X" + (level+1).ToString();
			break;
			case StoreItemType.HongJinBi:
                CoinsLevelSprite.width = SpriteWidth * level;
                CoinsCost.text = Pay.ToString();	

				CoinsDescribe.spriteName = "J" + (level+1).ToString();
			break;
			case StoreItemType.XueLiang:
                BloodLevelSprite.width = SpriteWidth * level;
                BloodCost.text = Pay.ToString();		
				BloodDescribe.spriteName = "S" + (level+1).ToString();
			break;
		}
	}
	
	public void reset()
	{
		SetCurrentLevelInfo(StoreItemType.BaoXiang);
		SetCurrentLevelInfo(StoreItemType.CiTie);
		SetCurrentLevelInfo(StoreItemType.HongJinBi);
		SetCurrentLevelInfo(StoreItemType.XueLiang);
		
		if(SystemControl.Instance.CurrentState == GameState.QueryGotoStore)
		{
		}
	}
	
	public void UpdateTotalGoldCount()
	{
		int gold = DataManager.TotalGoldCount;
		TotalGoldCount.text = gold.ToString();
	}
}
