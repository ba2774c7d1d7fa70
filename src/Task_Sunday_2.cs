/*
 * Task 26 pays 500 gold when player.GameFail is true and the last decimal digit of
 * player.TaskCoinCount is below TargetCount 3. A pass saves the finished flag and shows a tip.
 */
using UnityEngine;

public class Task_Sunday_2 : TaskMsgBase {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public override void Init()
	{
		ID = 26;
		IsGetReward = false;
		IsFinished = false;
		TargetCount = 3;
		IsAddUp = false;
		RewardGoldCount = 500;
		RewardDrugCount = 0;
		TaskName = "游戏结束时拾取金币个位数字小于3";
	}
	
	public override void GetRewardFunc()
	{
		GetGoldReward (RewardGoldCount);
		GetDrugReward (RewardDrugCount);
		IsGetReward = true;
		SaveBoolValue("TaskSaveData.IsGetReward"+ID,IsGetReward);
	}
	
	
	public override void TaskFinishedFunc(Player player)
	{
		// The value % 10 takes the last digit. For example, 452 coins gives 2, which is below 3
		// and passes when GameFail is set, while 457 gives 7 and fails.
		if (TargetCount > player.TaskCoinCount%10 && player.GameFail) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
