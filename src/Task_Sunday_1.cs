/*
 * Task 25 compares player.SavePlayGameTimes with 10 and pays 2 drug. IsAddUp is true, and
 * CurrentCount copies the counter on each call. A pass saves the finished flag and shows a tip.
 */
using UnityEngine;

public class Task_Sunday_1 : TaskMsgBase {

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
		ID = 25;
		IsGetReward = false;
		IsFinished = false;
		TargetCount = 10;
		IsAddUp = true;
		RewardGoldCount = 0;
		RewardDrugCount = 2;
		TaskName = "累计完成10局游戏";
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
		// This is set before the test, so for example 10 games sets CurrentCount to 10 and then
		// passes.
		CurrentCount = player.SavePlayGameTimes;
		if (TargetCount <= player.SavePlayGameTimes) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
