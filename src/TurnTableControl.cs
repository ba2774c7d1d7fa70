/*
 * Runs the lottery turntable for RankManager.Instance.lotteryRewardType. Enabling it shows the
 * matching animation, deducts five challenge pieces and grants gold or drug rewards at once.
 * ShowRewardLight lights the result and, after two seconds, shows a tip frame with the reward
 * text. CloseTurnTable hides the tip, this table and the show object.
 */
using UnityEngine;

public class TurnTableControl : MonoBehaviour 
{
	public GameObject rewardIphoneAnim;
	public GameObject rewardPillowAnim;
	public GameObject rewardTelFareAnim;
	public GameObject rewardMobilePowerAnim;
	public GameObject reward500GoldAnim;
	public GameObject reward3DrugAnim;
	
	public GameObject rewardLight;
	public GameObject TipFrame;
	public GameObject TableShow;
	
	private GameObject tableAnim;
	private UILabel rewardLabel;
	
	// Use this for initialization
	void Start () 
	{
		rewardLabel= TipFrame.transform.Find("Label").GetComponent<UILabel>();
	}
	void OnEnable() 
	{
		tableAnim = GetRewardObject(RankManager.Instance.lotteryRewardType);
		tableAnim.SetActive(true);
		// Deducted on every enable; the count is not checked here.
		DataManager.ChallengePiece -= 5;
		GetVirtualReward(RankManager.Instance.lotteryRewardType);
	}
	void OnDisable() 
	{
		tableAnim.SetActive(false);
		rewardLight.SetActive(false);
	}
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowRewardLight()
	{
		rewardLight.SetActive(true);
		// Invoke finds the method by name, so renaming ShowTipFrame silently stops the tip from
		// appearing.
		Invoke("ShowTipFrame",2);
		
	}
	private void ShowTipFrame()
	{
		TipFrame.SetActive(true);
		rewardLabel.text = GetRewardText(RankManager.Instance.lotteryRewardType);
	}
	public void CloseTurnTable()
	{
		TipFrame.SetActive(false);
		base.gameObject.SetActive(false);
		TableShow.SetActive(false);
	}
	
	private GameObject GetRewardObject(int type)
	{
		switch(type)
		{
			case 1:
				return rewardIphoneAnim;
			case 2:
				return rewardMobilePowerAnim;
			case 3:
				return rewardPillowAnim;
			case 4:
				return rewardTelFareAnim;
			case 5:
				return reward500GoldAnim;
			case 6:
				return reward3DrugAnim;
		}
		// Types outside 1 to 6 give no object.
		return null;
	}
	
	private string GetRewardText(int type)
	{
		// Types 1 to 4 append the user ID as the redemption code; types 5 and 6 are granted in
		// game and carry no code.
		string code = "\n兑奖码：" + DataManager.UserID;
		
		switch(type)
		{
			case 1:
				return "恭喜你获得IpadMini一台" + code;
			case 2:
				return "恭喜你获得充电宝一个" + code;
			case 3:
				return "恭喜你获得抱枕一个" + code;
			case 4:
				return "恭喜你获得10元话费" + code;
			case 5:
				return "恭喜你获得5000金币";
			case 6:
				return "恭喜你获得2枚灵芝";
		}
		return null;
	}
	
	private void GetVirtualReward(int Type)
	{
		// Only types 5 and 6 change local data; the other types grant nothing here.
		if(Type == 5)
			GetGoldReward(5000);
		else if(Type == 6)
			GetDrugReward(2);
	}
	
	private void GetGoldReward(int count)
	{
		DataManager.TotalGoldCount += count;
		PrineRix.Intance().OnReward( count, "getbybonus" );
		PrineRix.Intance().TordevikDataOnEvent("gold", "getbybonus", count.ToString());
	}
	
	private void GetDrugReward(int count)
	{
		DataManager.DrugCount += count;
	}
	
}
