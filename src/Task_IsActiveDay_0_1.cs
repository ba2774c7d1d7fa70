/*
 * Task 28 compares player.MeterCount with 1000 and pays 3000 gold. A pass sets and saves
 * IsFinished and shows a tip. CurrentCount is not updated.
 */
using UnityEngine;

public class Task_IsActiveDay_0_1 : TaskMsgBase {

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
		ID = 28;
		IsGetReward = false;
		IsFinished = false;
		IsAddUp = false;
		TargetCount = 1000;
		RewardGoldCount = 3000;
		RewardDrugCount = 0;
		TaskName = "单局奔跑超过1000米";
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
		// The check is inclusive: a MeterCount of 1000 passes. Nothing ever sets IsFinished back
		// to false here.
		if (TargetCount <= player.MeterCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
