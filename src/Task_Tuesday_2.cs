/*
 * Task with ID 6 whose TargetCount 500 is an upper bound on MeterCount, paired with a fixed need
 * of at least 200 TaskCoinCount, paying 500 gold.
 */
using UnityEngine;

public class Task_Tuesday_2 : TaskMsgBase {

    public override void Init()
    {
        ID = 6;
        IsGetReward = false;
        IsFinished = false;
        IsAddUp = false;
        TargetCount = 500;
        RewardGoldCount = 500;
        RewardDrugCount = 0;
        TaskName = "500米内搜集200枚金币";
    }

	void Start () {
	}

	void Update () {
	}

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("TaskSaveData.IsGetReward" + ID, IsGetReward);
    }

    /// <summary>
    /// Completes only while meters are still at or below 500. For example, 480 meters with 200
    /// coins finishes, but 520 meters with 300 coins does not.
    /// </summary>
    public override void TaskFinishedFunc(Player player)
    {
        if (player.MeterCount <= TargetCount && player.TaskCoinCount >= 200)
        {
            IsFinished = true;
            SaveBoolValue("TaskSaveData.IsFinished" + ID, IsFinished);
            if (GameUIControl.Instance)
            {
                GameUIControl.Instance.ShowTaskFinishTips(TaskName);
            }
        }
    }
}
