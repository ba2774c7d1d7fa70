/*
 * Task 2 compares player.SaveMeterCount with 10000 and pays 500 gold. IsAddUp is true, and
 * CurrentCount follows the counter. A pass saves the finished flag and shows a tip.
 */
using UnityEngine;

public class Task_Monday_2 : TaskMsgBase {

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
		ID = 2;
		IsGetReward = false;
		IsFinished = false;
		TargetCount = 10000;
		IsAddUp = true;
		RewardGoldCount = 500;
		RewardDrugCount = 0;
		TaskName = "累计奔跑超过10000米";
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
		// This copy runs whether or not the target is met, so a value of 7000 shows progress as
		// 7000.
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
