/*
 * Task 32 compares player.RollCount with 100 and pays 5 drug. A pass sets and saves IsFinished and
 * shows a tip. CurrentCount is not written.
 */
using UnityEngine;

public class Task_IsActiveDay_1_1 : TaskMsgBase {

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
		ID = 32;
		IsGetReward = false;
		IsFinished = false;
		IsAddUp = false;
		TargetCount = 100;
		RewardGoldCount = 0;
		RewardDrugCount = 5;
		TaskName = "单局下蹲100次";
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
		// This reads RollCount, not SaveRollCount, so only the counter that RollCount holds is
		// measured.
		if (TargetCount <= player.RollCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
