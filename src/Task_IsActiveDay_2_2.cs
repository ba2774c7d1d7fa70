/*
 * Task 37 compares player.EatBaoxiangCount with 3 and pays 3000 gold. A pass sets IsFinished,
 * persists it and shows a tip.
 */
using UnityEngine;

public class Task_IsActiveDay_2_2 : TaskMsgBase {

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
		ID = 37;
		IsGetReward = false;
		IsFinished = false;
		IsAddUp = false;
		TargetCount = 3;
		RewardGoldCount = 3000;
		RewardDrugCount = 0;
		TaskName = "单局中吃到3个宝箱";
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
		// The comparison is inclusive, and CurrentCount is left untouched by this check.
		if (TargetCount <= player.EatBaoxiangCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
