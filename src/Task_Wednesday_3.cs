/*
 * Task with ID 11 that finishes once the player's UseDragCount reaches 1 and pays two drugs and no
 * gold when claimed.
 */
using UnityEngine;

public class Task_Wednesday_3 : TaskMsgBase {

    public override void Init()
    {
        ID = 11;
        IsGetReward = false;
        IsFinished = false;
        TargetCount = 1;
        IsAddUp = false;
        RewardGoldCount = 0;
        RewardDrugCount = 2;
        TaskName = "使用灵芝复活一次";
    }

	void Start () {
	}

	void Update () {
	}

    /// <summary>
    /// The zero gold grant still runs, then the claimed flag is saved under
    /// TaskSaveData.IsGetReward11 for later loads.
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
        if (TargetCount <= player.UseDragCount)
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
