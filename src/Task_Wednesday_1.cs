/*
 * Task with ID 9 that finishes when the player's JumpCount reaches 100 and pays 500 gold when
 * claimed.
 */
using UnityEngine;

public class Task_Wednesday_1 : TaskMsgBase {

    public override void Init()
    {
        ID = 9;
        IsGetReward = false;
        IsFinished = false;
        TargetCount = 100;
        IsAddUp = false;
        RewardGoldCount = 500;
        RewardDrugCount = 0;
        TaskName = "单局完成跳跃100次";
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
    /// A JumpCount of 99 leaves it open, while 100 or more saves TaskSaveData.IsFinished9 and shows
    /// the tip if a GameUIControl instance exists.
    /// </summary>
    public override void TaskFinishedFunc(Player player)
    {
        if (TargetCount <= player.JumpCount)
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
