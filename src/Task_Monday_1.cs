/*
 * Task 1 compares player.TaskCoinCount with 1000 and pays 500 gold. A pass sets IsFinished, saves
 * it under a key ending in 1 and shows a tip.
 */
using UnityEngine;

public class Task_Monday_1 : TaskMsgBase {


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
		ID = 1;
		IsGetReward = false;
		IsFinished = false;
		IsAddUp = false;
		TargetCount = 1000;
		RewardGoldCount = 500;
		RewardDrugCount = 0;
		TaskName = "单局搜集1000枚金币";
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
		// The check is inclusive: 1000 coins passes. CurrentCount is not updated by this task.
		if (TargetCount <= player.TaskCoinCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
