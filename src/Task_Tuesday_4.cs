/*
 * Task with ID 8 that finishes once the player's ChallengeCount reaches 1 and pays 500 gold when
 * claimed.
 */
using UnityEngine;

public class Task_Tuesday_4 : TaskMsgBase {

    public override void Init()
    {
        ID = 8;
        IsGetReward = false;
        IsFinished = false;
        TargetCount = 1;
        IsAddUp = false;
        RewardGoldCount = 500;
        RewardDrugCount = 0;
        TaskName = "挑战赛胜利一次";
    }

	void Start () {
	}

	void Update () {
	}

    /// <summary>
    /// Runs both grants, zero drugs included, then saves the claimed flag under
    /// TaskSaveData.IsGetReward8 so it survives a restart.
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
        if (TargetCount <= player.ChallengeCount)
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
