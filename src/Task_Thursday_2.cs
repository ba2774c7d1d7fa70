/*
 * Task with ID 14 that finishes when the player's MeterCount reaches 3000 and pays two drugs and
 * no gold when claimed.
 */
using UnityEngine;

public class Task_Thursday_2 : TaskMsgBase {

    public override void Init()
    {
        ID = 14;
        IsGetReward = false;
        IsFinished = false;
        TargetCount = 3000;
        IsAddUp = false;
        RewardGoldCount = 0;
        RewardDrugCount = 2;
        TaskName = "单局奔跑超过3000米";
    }

	void Start () {
	}

	void Update () {
	}

    /// <summary>
    /// The gold grant still runs with zero, then the claimed flag is persisted as
    /// TaskSaveData.IsGetReward14 so a reload keeps it.
    /// </summary>
    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("TaskSaveData.IsGetReward" + ID, IsGetReward);
    }

    public override void TaskFinishedFunc(Player player)
    {
        if (TargetCount <= player.MeterCount)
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
