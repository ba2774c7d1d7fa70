/*
 * Task with ID 7 that finishes when the player's MeterCount reaches 2000 and pays 500 gold when
 * claimed.
 */
using UnityEngine;

public class Task_Tuesday_3 : TaskMsgBase {

    public override void Init()
    {
        ID = 7;
        IsGetReward = false;
        IsFinished = false;
        TargetCount = 2000;
        IsAddUp = false;
        RewardGoldCount = 500;
        RewardDrugCount = 0;
        TaskName = "单局奔跑超过2000米";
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
    /// Meters at or above the target mark it finished, saved as TaskSaveData.IsFinished7, with the
    /// tip shown only when a GameUIControl instance exists.
    /// </summary>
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
