/*
 * Task with ID 5 that needs a MeterCount of at least 1000 while TaskLostHp stays below 1, and pays
 * two drugs when claimed.
 */
using UnityEngine;

public class Task_Tuesday_1 : TaskMsgBase {

    public override void Init()
    {
        ID = 5;
        IsGetReward = false;
        IsFinished = false;
        IsAddUp = false;
        TargetCount = 1000;
        RewardGoldCount = 0;
        RewardDrugCount = 2;
        TaskName = "在1000米内未损失一颗爱心";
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
    /// Both parts must hold in the same check. For example, 1200 meters with TaskLostHp of 1 fails,
    /// while 1000 meters with 0 lost saves TaskSaveData.IsFinished5.
    /// </summary>
    public override void TaskFinishedFunc(Player player)
    {
        if (TargetCount <= player.MeterCount && player.TaskLostHp < 1)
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
