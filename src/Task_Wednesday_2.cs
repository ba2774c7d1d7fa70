/*
 * Task with ID 10 whose single TargetCount of 2 must be met by EatCitieCount and by
 * EatBaoxiangCount alike, paying 500 gold.
 */
using UnityEngine;

public class Task_Wednesday_2 : TaskMsgBase {

    public override void Init()
    {
        ID = 10;
        IsGetReward = false;
        IsFinished = false;
        TargetCount = 2;
        IsAddUp = false;
        RewardGoldCount = 500;
        RewardDrugCount = 0;
        TaskName = "单局中吃到磁铁宝箱各2个";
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
    /// Both counters are compared with the same target. For example, 3 of one and 1 of the other
    /// fails, while 2 of each saves TaskSaveData.IsFinished10.
    /// </summary>
    public override void TaskFinishedFunc(Player player)
    {
        if (TargetCount <= player.EatCitieCount && TargetCount <= player.EatBaoxiangCount)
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
