/*
 * Task 3 compares player.EatCitieCount with 3 and pays 500 gold. A pass sets IsFinished, persists
 * it and shows a tip.
 */
using UnityEngine;

public class Task_Monday_3 : TaskMsgBase {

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
		ID = 3;
		IsGetReward = false;
		IsFinished = false;
		TargetCount = 3;
		IsAddUp = false;
		RewardGoldCount = 500;
		RewardDrugCount = 0;
		TaskName = "单局中吃到3个磁铁道具";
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
		// The comparison is inclusive. Every passing call saves the flag again and shows the tip
		// again.
		if (TargetCount <= player.EatCitieCount) {
			IsFinished = true;
			SaveBoolValue("TaskSaveData.IsFinished"+ID,IsFinished);
			if(GameUIControl.Instance)
			{
				GameUIControl.Instance.ShowTaskFinishTips(TaskName);
			}
		}
	}
}
