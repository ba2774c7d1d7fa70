/*
 * Task 38 compares player.SaveTaskCoinCount with 3000 and pays 5 drug. IsAddUp is true, and
 * CurrentCount copies the counter on each call. A pass saves the finished flag and shows a tip.
 */
using UnityEngine;

public class Task_IsActiveDay_2_3 : TaskMsgBase {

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
		ID = 38;
		IsGetReward = false;
		IsFinished = false;
		IsAddUp = true;
		TargetCount = 3000;
		RewardGoldCount = 0;
		RewardDrugCount = 5;
		TaskName = "累计搜集到3000金币";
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
		// This is written before the test, so a total of 2500 shows as CurrentCount 2500 while
		// IsFinished stays as it was.
		CurrentCount = player.SaveTaskCoinCount;
		if (TargetCount <= player.SaveTaskCoinCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
