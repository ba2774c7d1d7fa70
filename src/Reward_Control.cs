/*
 * Drives the reward panel. The remaining refresh time and the reward buttons are set on each
 * enable. The challenge-piece count and the lottery controls follow DataManager.ChallengePiece
 * every frame.
 */
using UnityEngine;

public class Reward_Control : MonoBehaviour
{
	public GameObject RewardBtn;
	public GameObject UnRewardBtn;
	
	
	public GameObject LotteryBtn;
	public GameObject UnLotteryBtn;
	public UILabel surplusTime;
	public UILabel challengePiece;
	public UIButton GoLotteryBtn;
	public GameObject UnLotteryTips;
	
	void Awake()
	{

	}
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnEnable() 
	{
		// surplusTime is read as minutes and split, e.g. 135 gives 2 hours 15 minutes.
		int hour = (int)(RankManager.Instance.surplusTime / 60);
		int min = (int)(RankManager.Instance.surplusTime % 60);	
		surplusTime.text = "剩余刷新时间:" + hour + "小时" + min + "分钟";
		UpdateRewardBtn();
		
	}
	// Update is called once per frame
	void Update () 
	{
		challengePiece.text = DataManager.ChallengePiece + "/5";
		UpdateLotteryBtn();
	}
	
	private void UpdateRewardBtn()
	{
		// Read only on enable, so a change while the panel is open shows after it is reopened.
		if(RankManager.Instance.IsCanGetReward)
		{
			RewardBtn.SetActive(true);
			UnRewardBtn.SetActive(false);
		}
		else
		{
			RewardBtn.SetActive(false);
			UnRewardBtn.SetActive(true);
		}
	}
	
	private void UpdateLotteryBtn()
	{
		// Five pieces unlock the lottery, the same amount TurnTableControl deducts when it is
		// enabled.
		if(DataManager.ChallengePiece >= 5)
		{
			LotteryBtn.SetActive(true);
			UnLotteryBtn.SetActive(false);
			GoLotteryBtn.isEnabled = true;
			UnLotteryTips.SetActive(false);
		}
		else
		{
			LotteryBtn.SetActive(false);
			UnLotteryBtn.SetActive(true);	
			GoLotteryBtn.isEnabled = false;
			UnLotteryTips.SetActive(true);
		}
	}
}
