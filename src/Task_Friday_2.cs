/*
 * Task 18 needs 500 on player.SaveRollCount and pays 2 drug with no gold. Reaching the target
 * saves the finished flag under a key ending in 18 and shows a tip.
 */
using UnityEngine;

public class Task_Friday_2 : TaskMsgBase {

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
		ID = 18;
		IsGetReward = false;
		IsFinished = false;
		TargetCount = 500;
		IsAddUp = true;
		RewardGoldCount = 0;
		RewardDrugCount = 2;
		TaskName = "累计完成500次下蹲";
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
		// This copy runs before the check, so CurrentCount holds SaveRollCount even while it is
		// still below 500.
		CurrentCount = player.SaveRollCount;
		if (TargetCount <= player.SaveRollCount)
		{
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
