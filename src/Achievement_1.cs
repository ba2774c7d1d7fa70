/*
 * Defines eleven achievements as TaskMsgBase subclasses, each with its own ID, goal, reward and
 * Player counter. Init fills in ID, TargetCount, the IsAddUp display mode, the reward amounts and
 * the display name, with both flags cleared. TaskFinishedFunc compares a Player counter with
 * TargetCount, copying it into CurrentCount for most classes, and sets IsFinished once the goal is
 * met, saving that flag under a key ending in the ID. GetRewardFunc pays gold and drug rewards,
 * marks the reward taken and saves that flag the same way; TaskMsg.GetReward calls it only for
 * finished tasks whose reward is not yet taken.
 */
using UnityEngine;

/// <summary>
/// Goal: Player.SaveUseDragCount_Ach reaching 50, shown as a running count.
/// </summary>
public class Achievement_1 : TaskMsgBase
{

    /// <summary>
    /// Init only sets defaults; saved IsFinished or IsGetReward values are not read here.
    /// </summary>
    public override void Init()
    {
        ID = 1;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 50;
        IsAddUp = true;

        // Every achievement here pays 10000 gold and no drug, so AchievementLoad shows the gold
        // icon and the number 10000 for each.
        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "使用灵芝复活50次";
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Key example: ID 1 saves under "AchievementSaveData.IsGetReward1", while ID 11 gives
    /// "AchievementSaveData.IsGetReward11", so the keys stay distinct.
    /// </summary>
    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID,IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {
        // CurrentCount is copied before the check, so the panel shows progress while unfinished;
        // 30 uses show 30/50.
        CurrentCount = player.SaveUseDragCount_Ach;
        

        // IsFinished is only ever set to true here, never back to false, and the save repeats on
        // each call while the counter stays at or above 50.
        if (TargetCount <= player.SaveUseDragCount_Ach)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }
        
    }
}

//腰缠万贯之搜集保险箱1000个
public class Achievement_11 : TaskMsgBase
{

    public override void Init()
    {
        // The component name Achievement_11 puts this class in AchievementLoad's slot at index 10,
        // the last of its eleven array slots.
        ID = 11;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 1000;
        IsAddUp = true;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "腰缠万贯之搜集保险箱1000个";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {
        // Same pattern as Achievement_1, counting SaveEatBaoxiangCount_Ach against 1000.
        CurrentCount = player.SaveEatBaoxiangCount_Ach;
 

        if (TargetCount <= player.SaveEatBaoxiangCount_Ach)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }

    }
}



//跑步之累计陆续跑到250000米
public class Achievement_2 : TaskMsgBase
{

    public override void Init()
    {
        ID = 2;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 250000;
        IsAddUp = true;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "累计跑到250000米";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {
        // Achievement_2 and Achievement_3 read the same SaveMeterCount_Ach, so 300000 finishes
        // Achievement_2 while Achievement_3 shows 300000/500000.
        CurrentCount = player.SaveMeterCount_Ach;


        if (TargetCount <= player.SaveMeterCount_Ach)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }

    }
}

//跑步之累计跑到500000米
public class Achievement_3 : TaskMsgBase
{

    public override void Init()
    {
        ID = 3;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 500000;
        IsAddUp = true;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "累计跑到500000米";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {
        CurrentCount = player.SaveMeterCount_Ach;


        if (TargetCount <= player.SaveMeterCount_Ach)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }

    }
}


//猎心大盗，起始爱心达到8颗
public class Achievement_4 : TaskMsgBase
{

    public override void Init()
    {
        ID = 4;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 8;
        IsAddUp = true;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "猎心大盗，起始爱心达到8颗";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {
        // MaxHP_Ach is compared directly, so a value of 8 or more finishes it; below that, with
        // IsAddUp true, the panel shows for example 6/8.
        CurrentCount = player.MaxHP_Ach;


        if (TargetCount <= player.MaxHP_Ach)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }

    }
}


//猎心大盗之单局跑1000米不损失一颗爱心
public class Achievement_5 : TaskMsgBase
{

    public override void Init()
    {
        ID = 5;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 1000;
        // IsAddUp is false, so the panel shows 0/1 or 1/1 instead of meters, and this class never
        // sets CurrentCount.
        IsAddUp = false;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "单局跑1000米不损失一颗爱心";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {
        

        // Both conditions must hold in the same call: MeterCount at least 1000 and TaskLostHp
        // below 1, so 1200 meters with one heart lost does not finish it.
        if (TargetCount <= player.MeterCount && player.TaskLostHp < 1)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }

    }
}

//猎心大盗之单局跑2000米不损失一颗爱心
public class Achievement_6 : TaskMsgBase
{

    public override void Init()
    {
        ID = 6;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 2000;
        IsAddUp = false;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "单局跑2000米不损失一颗爱心";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {


        // Same test with 2000 meters; Player values that pass it also pass Achievement_5's
        // 1000-meter test.
        if (TargetCount <= player.MeterCount && player.TaskLostHp < 1)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }

    }
}

//怪盗大师 获得怪盗最高称号
public class Achievement_7 : TaskMsgBase
{

    public override void Init()
    {
        ID = 7;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 4;
        // TargetCount 4 is the ChengHao_Ach level needed, but with IsAddUp false the panel
        // displays 1/1 once finished rather than 4/4.
        IsAddUp = false;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "获得怪盗最高称号";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {

        // No CurrentCount update here; finishing needs ChengHao_Ach of 4 or more.
        if (TargetCount <= player.ChengHao_Ach)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }
    }
}

//升满四项神技能
public class Achievement_8 : TaskMsgBase
{

    public override void Init()
    {
        ID = 8;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 4;
        IsAddUp = true;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "升满四项神技能";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {
        // RiseFullAbility_Ach reaching 4 finishes it; below that the panel shows for example 2/4.
        CurrentCount = player.RiseFullAbility_Ach;

        if (TargetCount <= player.RiseFullAbility_Ach)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }
    }
}

//飞天大盗之累计跳跃10000次
public class Achievement_9 : TaskMsgBase
{

    public override void Init()
    {
        ID = 9;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 10000;
        IsAddUp = true;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "飞天大盗之累计跳跃10000次";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {
        // SaveJumpCount_Ach is the counter; 10000 or more finishes it, and 4000 shows 4000/10000.
        CurrentCount = player.SaveJumpCount_Ach;

        if (TargetCount <= player.SaveJumpCount_Ach)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }
    }
}

//神行地盾之累计下蹲10000次
public class Achievement_10 : TaskMsgBase
{

    public override void Init()
    {
        ID = 10;
        IsGetReward = false;
        IsFinished = false;

        TargetCount = 10000;
        IsAddUp = true;

        RewardGoldCount = 10000;
        RewardDrugCount = 0;


        TaskName = "神行地盾之累计下蹲10000次";
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void GetRewardFunc()
    {
        GetGoldReward(RewardGoldCount);
        GetDrugReward(RewardDrugCount);
        IsGetReward = true;
        SaveBoolValue("AchievementSaveData.IsGetReward" + ID, IsGetReward);
    }


    public override void TaskFinishedFunc(Player player)
    {
        // SaveRollCount_Ach is the counter compared with 10000, shown as a running count.
        CurrentCount = player.SaveRollCount_Ach;
        if (TargetCount <= player.SaveRollCount_Ach)
        {
            IsFinished = true;
            SaveBoolValue("AchievementSaveData.IsFinished" + ID, IsFinished);
        }
    }
}
