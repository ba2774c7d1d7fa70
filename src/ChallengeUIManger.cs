/*
 * Each frame, polls RankManager's request state and drives the challenge screen: a waiting panel
 * while a request is in transfer, the parser when data arrives, an error tip on failure, and
 * per-request updates on success. After handling Fail or Success it calls Reset on the manager.
 * Awake refills the daily challenge count, and Start caches labels found by child name.
 */
using UnityEngine;
using System;

/// <summary>
/// 挑战UI管理
/// </summary>
public class ChallengeUIManger : MonoBehaviour {

	
    public GameObject WaitAnim;

    public GameObject MsgTipFrame;

    public GameObject ReUploadBtn;

    public GameObject Timing;
	
    public GameObject PlayersContainer;

    public GameObject SuccessFrame;
	
	public GameObject ChallengeTop;

	private const int    FixedSecond  = 600;

	private UILabel FailLabel;

	private UILabel myPlayerOrder;

	private RankManager rankIstance;

	private UILabel WaitLabel;

	private UILabel TimingSecond;


    private int ShowNumber(int b)
    {
        return b * b;
    }


    void Awake()
    {

		// A different day-of-month from the saved value only raises the refresh flag. The refill
		// itself waits for the hour check below: if the day changed at 3:00, nothing happens until
		// 4:00 or later, when the count becomes 5 and the flag clears.
		string NowDay = DateTime.Now.Day.ToString();
		
		if(NowDay != DataManager.SaveDate)
		{
			
			DataManager.IsUpdateChallengeTimes = true;
		}

		int Hour = DateTime.Now.Hour;
		
		int resetHour = 4;
		
		if( Hour >= resetHour && DataManager.IsUpdateChallengeTimes)
		{

			DataManager.ChallengeTimes = 5;
			
			DataManager.IsUpdateChallengeTimes = false;
		}       
    }

	// Use this for initialization
	void Start () {

		rankIstance = RankManager.Instance;

		rankIstance.IsCanChallenge = true;

		// The player-info check runs only for players who have already registered a name.
		if (!DataManager.IsFirstChallenge) {
			
			rankIstance.PlayersRemind();

		}

		// Child names must match the hierarchy; otherwise Transform.Find returns null and
		// GetComponent on the next line throws.
		Transform failLabel = MsgTipFrame.transform.Find("Label");
		
		FailLabel = failLabel.GetComponent<UILabel>();
		
		Transform myOrder = ChallengeTop.transform.Find("myOrder");
		
		myPlayerOrder = myOrder.GetComponent<UILabel>();

		Transform waitLabel = WaitAnim.transform.Find("Label");

		WaitLabel = waitLabel.GetComponent<UILabel>();

		TimingSecond = Timing.GetComponent<UILabel>();
	}

	
	// Update is called once per frame
	void Update () {
	
		UpdatePost ();

	}

	/// <summary>
	/// Only one state is handled per frame, in the order GetData, Transfer, Fail, Success.
	/// </summary>
	private void UpdatePost()
	{
		//获取数据
		if (rankIstance.postState == RankManager.PostState.GetData)
		{
			WaitAnim.SetActive(false);
			// The result is handed to the RankManager parser that matches the request type.
			ParseData();
		}
        //发送
		else if (rankIstance.postState == RankManager.PostState.Transfer)
		{
			DoTransfer();
		}
        //失败
		else if (rankIstance.postState == RankManager.PostState.Fail)
		{
		    WaitAnim.SetActive(false);
			DoFail();
			rankIstance.Reset();
		}
        //成功
		else if (rankIstance.postState == RankManager.PostState.Success)
		{
			DoSuccess();
			rankIstance.Reset();
		}
	}

	private void ParseData()
	{
        //玩家ID
		if (rankIstance.businessType == RankManager.BusinessType.initPlayerId )
		{
			rankIstance.ParsePlayerID(rankIstance.result);

		}
        //更新挑战排行榜信息
		else if (rankIstance.businessType == RankManager.BusinessType.updateChallengeTop)
		{
			rankIstance.IsSuccessUpLoadChallengeTop(rankIstance.result);
		}
        //领取奖励
		else if(rankIstance.businessType == RankManager.BusinessType.challengeReward)
		{
			rankIstance.IsSuccessChallengeReward(rankIstance.result);
		}
        //玩家信息检查
		else if (rankIstance.businessType == RankManager.BusinessType.playersRemind)
		{
			rankIstance.IsSuccessPlayersRemind(rankIstance.result);
		}
        //上传积分
		else if (rankIstance.businessType == RankManager.BusinessType.uplodFraction)
		{
		    rankIstance.IsSuccessUpLoadFraction(rankIstance.result);
		}
        //玩家抽奖
		else if (rankIstance.businessType ==RankManager.BusinessType.playersLottery)
		{
		    rankIstance.IsSuccessGetLottery(rankIstance.result);
		}
	}

	private void DoFail()
	{


		// Failures of the playersRemind request show no tip; every other request type shows its
		// error message.
		if (rankIstance.businessType != RankManager.BusinessType.playersRemind)
        {
			FailLabel.text = rankIstance.errorMsg;

			MsgTipFrame.SetActive(true);			
		}
		
		// A failed score upload clears the uploaded flag and offers the re-upload button.
		if (rankIstance.businessType == RankManager.BusinessType.uplodFraction)
		{

			rankIstance.IsSuccessUpLoad = false;

			ReUploadBtn.SetActive(true);

		}
	}
	
	/// <summary>
	/// Runs every frame while a request is in transfer, so during an upload PostTimeOut and the
	/// countdown label are refreshed each frame.
	/// </summary>
	private void DoTransfer()
	{

		if (rankIstance.businessType != RankManager.BusinessType.playersRemind)
		{

			WaitAnim.SetActive(true);
		}
	   

		if (rankIstance.businessType == RankManager.BusinessType.uplodFraction)
		{
			WaitLabel.text = "上传积分中...";

			rankIstance.PostTimeOut();

			Timing.SetActive(true);

			TimingSecond.text = rankIstance.TimingSecond.ToString();
		}
		else if (rankIstance.businessType != RankManager.BusinessType.playersRemind)
        {
			WaitLabel.text = "加载中...";
		}


	}

	private void DoSuccess()
	{

        //若是玩家数据
		if (rankIstance.businessType == RankManager.BusinessType.initPlayerId)
		{

			SuccessFrame.SetActive(true);

			DataManager.IsFirstChallenge = false;

		}
        //挑战排行榜数据
        else if (rankIstance.businessType == RankManager.BusinessType.updateChallengeTop)
		{
		    PlayersContainer.SetActive(true);

			myPlayerOrder.text =  DataManager.UserOrder.ToString();
		}
        //如果领取奖励成功
        else if (rankIstance.businessType == RankManager.BusinessType.challengeReward)
		{
			int money = rankIstance.playerRewardItem.money;

			int drug = rankIstance.playerRewardItem.drug;
			
			// Cleared before the reward is granted, so it cannot be claimed again on this screen
			// until a later playersRemind success sets it back.
			rankIstance.IsCanGetReward = false;
			
			FailLabel.text = "获得金币x" + money + "\n\n获得灵芝x" + drug;
			
			// Invoke finds the method by name, so this string must match SetMsgTipFrameActive; the
			// tip appears 0.5 s later.
			base.Invoke("SetMsgTipFrameActive",0.5f);
			
			//更改金币
			GetGoldReward(money);
			//更改灵芝
			GetDrugReward(drug);
		}
        //检查玩家信息
		else if (rankIstance.businessType == RankManager.BusinessType.playersRemind)
		{
			rankIstance.IsCanGetReward = true;
		}
        //上传积分
		else if (rankIstance.businessType == RankManager.BusinessType.uplodFraction)
		{

			rankIstance.IsSuccessUpLoad = true;

		}
        //抽奖
		else if (rankIstance.businessType == RankManager.BusinessType.playersLottery)
		{
		    SystemControl.Instance.GotoLottery();
		}
	}

	private void SetMsgTipFrameActive()
	{
		MsgTipFrame.SetActive(true);
	}

	/// <summary>
	/// 获取金币奖励
	/// </summary>
	/// <param name="count">数量.</param>
	private void GetGoldReward(int count)
	{
		// Besides adding to the gold total, the reward is reported through PrineRix.Intance()
		// under the getbybox tag.
		DataManager.TotalGoldCount += count;
		PrineRix.Intance().OnReward(count,"getbybox");
		PrineRix.Intance().TordevikDataOnEvent("gold","getbybox",count.ToString());
	}

	/// <summary>
	/// 获取灵芝奖励
	/// </summary>
	/// <param name="count">数量.</param>
	private void GetDrugReward(int count)
	{
		DataManager.DrugCount += count;
	}

	/// <summary>
	/// 重置挑战时钟，优先级：天>小时>分钟
	/// </summary>
	private void ResetChallengeClock()
	{
		// Only runs when a last time is stored. Convert.ToDateTime parses with the current culture
		// and throws FormatException if the stored string cannot be parsed.
		if (DataManager.LastDateTime != string.Empty)
		{
            ///获取当前时间
			DateTime nowDateTime = DateTime.Now;

            //获取最后一次使用时间
			string nowString = nowDateTime.ToString();
			string lastString = DataManager.LastDateTime;
			DateTime lastTime =Convert.ToDateTime(lastString);
			DateTime nowTime = Convert.ToDateTime(nowString);

			TimeSpan ts = nowTime - lastTime;
			// The cooldown is 600 seconds, counted from the minutes and seconds of the gap; for
			// example, 3 min 20 s gives 400. A whole day or hour in the gap takes precedence in
			// the check below.
			int totalSecond = FixedSecond - (ts.Minutes * 60 + ts.Seconds);
			    totalSecond = 0;
			//如果与上次使用时间相差天数大于1天或者小时大于1小时
			if (ts.Days > 0 || ts.Hours > 0)
			{
                //可以挑战
				rankIstance.IsCanChallenge = true;
			}
			else if (totalSecond > 0)
			{
                //重置挑战分钟时钟
				rankIstance.ResetClock(totalSecond);
				rankIstance.IsCanChallenge = false;
			}
			else
			{
				rankIstance.IsCanChallenge = true;
			}
		}
			
	}

	/// <summary>
	/// 更新挑战剩余时间
	/// </summary>
	private void UpdateChallengeClock()
	{
		// The clock only advances while challenges are blocked.
		if (!rankIstance.IsCanChallenge)
		{
			rankIstance.UpdateClockTime();
		}

	}
}
