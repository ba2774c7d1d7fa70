/*
 * Task 22 compares player.JumpCount with 100 and pays 500 gold. A pass sets IsFinished, saves it
 * under a key ending in 22 and shows a tip.
 */
using UnityEngine;

public class Task_Saturday_2 : TaskMsgBase {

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
		ID = 22;
		IsGetReward = false;
		IsFinished = false;
		TargetCount = 100;
		IsAddUp = false;
		RewardGoldCount = 500;
		RewardDrugCount = 0;
		TaskName = "单局完成跳跃100次";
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
		// The comparison is inclusive: 100 jumps pass and 99 do not.
		if (TargetCount <= player.JumpCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
