/*
 * On each enable, shows the player's level using UI sprites whose names are built from the level
 * number, and sizes the gold star bar to match.
 */
using UnityEngine;

public class LevelsUIControl : MonoBehaviour {
	public UISprite GoldStar;
	public UISprite PlayerLevel;
	public UISprite LevelTip;
	
	private int level;
	
	private string LevelPreString = "PlayerLevel";
	private string TipPreString = "LevelTip0";
	
	private int SpriteWidth = 24;
	
	void OnEnable()
	{
		level= DataManager.GetInstance().GetGameLevel();
		if(level==0)
		{
			// Level 0 hides the level sprite and shows tip "LevelTip06".
			PlayerLevel.gameObject.SetActive(false);
			LevelTip.spriteName = TipPreString+"6";
		}
		else
		{
			PlayerLevel.gameObject.SetActive(true);
			PlayerLevel.spriteName = LevelPreString+level.ToString();
			// For level 3, the names are "PlayerLevel3" and "LevelTip03".
			LevelTip.spriteName = TipPreString+level.ToString();
		}
		
		// Level 3 gives a width of 72 and level 0 gives 0.
		GoldStar.width = SpriteWidth*level;
	}
}
