/*
 * Task 40 needs a player.ChallengeCount of at least 1 and pays 3000 gold. A pass sets IsFinished,
 * saves it and shows a tip.
 */
using UnityEngine;

public class Task_IsActiveDay_2_4 : TaskMsgBase {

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
		ID = 40;
		IsGetReward = false;
		IsFinished = false;
		IsAddUp = false;
		TargetCount = 1;
		RewardGoldCount = 3000;
		RewardDrugCount = 0;
		TaskName = "挑战赛胜利一次";
	}
	
	public override void GetRewardFunc()
	{
		GetGoldReward (RewardGoldCount);
		GetDrugReward (RewardDrugCount);
		IsGetReward = true;
		// The key becomes "TaskSaveData.IsGetReward40". Nothing here checks IsGetReward or
		// IsFinished before the gold is added.
		SaveBoolValue("TaskSaveData.IsGetReward"+ID,IsGetReward);
	}
	
	
	public override void TaskFinishedFunc(Player player)
	{
		if (TargetCount <= player.ChallengeCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
