/*
 * Task 27 compares player.SaveRollCount with 500 and pays 500 gold. IsAddUp is true, and
 * CurrentCount follows the counter. A pass sets IsFinished, saves it and shows a tip.
 */
using UnityEngine;

public class Task_Sunday_3 : TaskMsgBase {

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
		ID = 27;
		IsGetReward = false;
		IsFinished = false;
		TargetCount = 500;
		IsAddUp = true;
		RewardGoldCount = 500;
		RewardDrugCount = 0;
		TaskName = "累计完成下蹲500次";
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
		// This copy runs before the comparison, so a SaveRollCount of 320 shows as CurrentCount
		// 320 without finishing the task.
		CurrentCount = player.SaveRollCount;
		if (TargetCount <= player.SaveRollCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
