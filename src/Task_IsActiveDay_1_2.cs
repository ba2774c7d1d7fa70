/*
 * Task 33 compares player.SaveMeterCount with 5000 and pays 5 drug. IsAddUp is true, and
 * CurrentCount is refreshed on each check. A pass saves the finished flag and shows a tip.
 */
using UnityEngine;

public class Task_IsActiveDay_1_2 : TaskMsgBase {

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
		ID = 33;
		IsGetReward = false;
		IsFinished = false;
		IsAddUp = true;
		TargetCount = 5000;
		RewardGoldCount = 0;
		RewardDrugCount = 5;
		TaskName = "累计奔跑5000米";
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
		// This is set before the test, so for example a SaveMeterCount of 3200 leaves CurrentCount
		// at 3200 and IsFinished unchanged.
		CurrentCount = player.SaveMeterCount;
		if (TargetCount <= player.SaveMeterCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
