/*
 * Task with ID 13 that finishes when the player's TaskCoinCount reaches 1200 and pays 500 gold
 * when claimed.
 */
using UnityEngine;

public class Task_Thursday_1 : TaskMsgBase {

    public override void Init()
    {
        ID = 13;
        IsGetReward = false;
        IsFinished = false;
        TargetCount = 1200;
        IsAddUp = false;
        RewardGoldCount = 500;
        RewardDrugCount = 0;
        TaskName = "单局搜集1200金币";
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
    /// The comparison is at least, so 1199 coins leaves the task open, while 1200 or more saves
    /// TaskSaveData.IsFinished13 and shows the tip if a GameUIControl instance exists.
    /// </summary>
    public override void TaskFinishedFunc(Player player)
    {
        if (TargetCount <= player.TaskCoinCount)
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
