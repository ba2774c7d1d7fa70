using UnityEngine;

public class ChallengeClickMethod : MonoBehaviour {

	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 挑战
	/// </summary>
	public void ChallengeGame(UILabel label)
	{
		foreach (ItemData data in RankManager.PlayersData) {
			
			
			if(data.userName.ToString() == label.text){
			
				RankManager.Instance.Fraction = data.score;
			}
		}
		SystemControl.Instance.ChallengeGame();
	}

	/// <summary>
	/// 检查玩家名称是否可用
	/// </summary>
	/// <param name="label">玩家输入框</param>
	public void CheckNameAvailable(UIInput label)
	{
		if (label.value != string.Empty)
		{
			DataManager.UserName = label.value;
			RankManager.Instance.InitPlayerID();
		}
		else { 
		
		}		
	}

	/// <summary>
	/// 关闭创建成功弹出框
	/// </summary>
	public void CloseCreateSuccessFrame()
	{
		SystemControl.Instance.CloseCreateSuccessFrame();
	}

	/// <summary>
	/// 关闭操作提示框
	/// </summary>
	public void CloseMsgTipFrame()
	{
		SystemControl.Instance.CloseMsgTipFrame();
	}
	
	/// <summary>
	/// 挑战排名奖励
	/// </summary>
	public void ChallengeGetReward()
	{
		SystemControl.Instance.ChallengeGetReward();
	}

	/// <summary>
	/// 未完成挑战任务提示
	/// </summary>
	public void ChallengeUnrewardTip()
	{
		SystemControl.Instance.ChallengeUnrewardTip();
	}

	/// <summary>
	/// 挂载帮助界面
	/// </summary>
	public void ChallengeHelpFrame()
	{
		SystemControl.Instance.ChallengeHelpFrame();
	}

	/// <summary>
	/// 关闭帮助界面
	/// </summary>
	public void CloseChallengeHelpFrame()
	{
		SystemControl.Instance.CloseChallengeHelpFrame();
	}

	/// <summary>
	/// 返回主菜单挑战界面
	/// </summary>
	public void ReturnToChallengeUI()
	{
		SystemControl.Instance.ReturnToChallengeUI();
	}

	/// <summary>
	/// 关闭挑战成功界面
	/// </summary>
	public void CloseChallengeGameSuccess()
	{
		SystemControl.Instance.CloseChallengeGameSuccess();
	}

	/// <summary>
	/// 关闭购买挑战界面
	/// </summary>
	public void CloseBuyChallengeTimes()
	{
		SystemControl.Instance.CloseBuyChallengeTimes();
	}

	/// <summary>
	/// 打开挑战奖励界面
	/// </summary>
	public void ShowRewardFrame()
	{
		SystemControl.Instance.ShowRewardFrame();
	}

	/// <summary>
	/// 关闭挑战奖励界面
	/// </summary>
	public void CloseRewardFrame()
	{
		SystemControl.Instance.CloseRewardFrame();
	}

	/// <summary>
	/// 抽奖
	/// </summary>
	public void ChallengeGetLottery()
	{
		SystemControl.Instance.ChallengeGetLottery();
	}

	public void ShowLottery()
	{
		SystemControl.Instance.ShowLottery();
	}

	/// <summary>
	/// 抽奖条件不足挑战提示
	/// </summary>
	public void ChallengeUnlotteryTip()
	{
		SystemControl.Instance.ChallengeUnlotteryTip();
	}

	public void CloseRewardTipFrame()
	{
		SystemControl.Instance.CloseRewardTipFrame();
	}

	public void ChallengeSuccessAnim()
	{
		SystemControl.Instance.ChallengeSuccessAnim();
	}

    public void UploadFraction()
    {
        SystemControl.Instance.UploadFraction();
    }
}
