/*
 * Builds the current set of tasks by attaching task components by class name, then resets or
 * restores their saved flags and player counters. It also loads achievements from an inspector
 * list. Each frame it asks every unfinished task and achievement to check the player against its
 * goal. Start must run before Update, because Update walks the Tasks array that InitTask fills.
 */
using UnityEngine;
using System;
using DataModel;
public class TaskandAchManager : MonoBehaviour {

	// Use this for initialization
	void Start () {

        InitTask();
        InitAchievement();
	}
	
	// Update is called once per frame
	void Update () {

        UpdateTask();
        UpdateAchievement();
	}

    public Player player;
    public TaskMsgBase[] AchievementList;
    public GameObject[] TaskList;
    private TaskMsgBase[] Tasks;

    private void InitTask()
    {
        bool IsFirstPlay = DataManager.IsActived;
        string DayOfWeek = null;
        string SaveDay = DateTime.Now.Day.ToString();
        // Today's weekday name is used only when activated and either the saved day of month
        // differs or the saved set already equals today's weekday. Otherwise a rotating set comes
        // from Day % 3, so day 14 gives IsActiveDay_2.
        if (IsFirstPlay && (SaveDay != DataManager.SaveDate || DataManager.SaveDayOfWeek == DateTime.Now.DayOfWeek.ToString()))
        {
            DayOfWeek = DateTime.Now.DayOfWeek.ToString();
        }
        else
        {
            int k = 0;
            k = DateTime.Now.Day % 3;
            DayOfWeek = "IsActiveDay_" + k;
        }

        // A set name that differs from the saved one starts a new period with zeroed counters; the
        // same name resumes the saved counters.
        if (DataManager.SaveDayOfWeek != DayOfWeek)
        {
            InitTaskData();
        }
        else
        { 
            LoadTaskData();
        }
            

        // Sized for four, so TaskList must hold at most four objects.
        Tasks = new TaskMsgBase[4];
        for (int i = 0; i < TaskList.Length; i++)
		{
            // Builds the class name, for example Task_Thursday_1 for the first slot on Thursday;
            // both component calls resolve the type by this string.
            string TaskName = "Task_" + DayOfWeek + "_" + (i + 1);
            TaskList[i].AddComponent(TaskName);

            TaskMsgBase task = (TaskMsgBase)TaskList[i].transform.GetComponent(TaskName);
            // Init must come before restoring, because it sets both flags to false and would
            // overwrite loaded values.
            task.Init();

            if (DataManager.SaveDayOfWeek != DayOfWeek)
            {
                ResetTaskState(task);
            }
            else
            {
                LoadTaskState(task, "Tasks");
            }
            Tasks[i] = task;
        }

        // The saved set and date change only after the loop, so every comparison above still sees
        // the previous period.
        if (DataManager.SaveDayOfWeek != DayOfWeek)
        {
            DataManager.SaveDayOfWeek = DayOfWeek;
            DataManager.SaveDate = SaveDay;
        }
    }

    private void UpdateTask()
    {
        for (int i = 0; i < Tasks.Length; i++)
        {
            TaskMsgBase TaskObj = Tasks[i];
            // Finished tasks are skipped, so a completion is saved and announced only once.
            if (!TaskObj.IsFinished)
            {
                TaskObj.TaskFinishedFunc(player);
            }
        }
    }

    private void InitAchievement()
    {
        LoadAchievementData();
        for (int i = 0; i < AchievementList.Length; i++)
        {
            AchievementList[i].Init();
            LoadTaskState(AchievementList[i], "Achievements");
        }
        
    }

    private void UpdateAchievement()
    {
        for (int i = 0; i < AchievementList.Length; i++)
        {
            TaskMsgBase AchObj = AchievementList[i];
            if (!AchObj.IsFinished)
            {
                AchObj.TaskFinishedFunc(player);
            }
        }
    }

    /// <summary>
    /// Zeroes the per-period player counters and writes the zeros to DataManager.
    /// </summary>
    private void InitTaskData()
    {
        player.SaveJumpCount = 0;
        player.SaveRollCount = 0;
        player.SaveMeterCount = 0;
        player.SavePlayGameTimes = 0;
        player.SaveTaskCoinCount = 0;

        DataManager.SaveJumpCount = player.SaveJumpCount;
        DataManager.SaveRollCount = player.SaveRollCount;
        DataManager.SaveMeterCount = player.SaveMeterCount;
        DataManager.SavePlayGameTimes = player.SavePlayGameTimes;
        DataManager.SaveTaskCoinCount = player.SaveTaskCoinCount;
    }

    private void LoadTaskData()
    {
        player.SaveJumpCount = DataManager.SaveJumpCount;
        player.SaveRollCount = DataManager.SaveRollCount;
        player.SaveMeterCount = DataManager.SaveMeterCount;
        player.SavePlayGameTimes = DataManager.SavePlayGameTimes;
        player.SaveTaskCoinCount = DataManager.SaveTaskCoinCount;
    }

    private void LoadAchievementData()
    {
        player.SaveUseDragCount_Ach = DataManager.SaveUseDragCount_Ach;
        player.SaveJumpCount_Ach = DataManager.SaveJumpCount_Ach;
        player.SaveRollCount_Ach = DataManager.SaveRollCount_Ach;
        player.SaveMeterCount_Ach = DataManager.SaveMeterCount_Ach;
        player.SaveEatBaoxiangCount_Ach = DataManager.SaveEatBaoxiangCount_Ach;
        player.RiseFullAbility_Ach = DataManager.RiseFullAbility_Ach;
    }

    /// <summary>
    /// Clears both flags and saves them under TaskSaveData keys plus the ID, for example
    /// TaskSaveData.IsFinished13.
    /// </summary>
    private void ResetTaskState(TaskMsgBase obj)
    {
         obj.IsGetReward = false;
         obj.IsFinished = false;
         obj.SaveBoolValue("TaskSaveData.IsGetReward" + obj.ID, obj.IsGetReward);
         obj.SaveBoolValue("TaskSaveData.IsFinished" + obj.ID, obj.IsFinished);
    }

    private void LoadTaskState(TaskMsgBase obj, string listName)
    {
        string RewardKey = null;
        string FinishKey = null;
        // Any listName other than Tasks uses the achievement key prefixes.
        if (listName == "Tasks")
        {
            RewardKey = "TaskSaveData.IsGetReward";
            FinishKey = "TaskSaveData.IsFinished";
        }
        else
        {
            RewardKey = "AchievementSaveData.IsGetReward";
            FinishKey = "AchievementSaveData.IsFinished";
        }

        obj.IsGetReward = obj.LoadBoolValue(RewardKey + obj.ID);
        obj.IsFinished = obj.LoadBoolValue(FinishKey + obj.ID);
        // An unfinished entry is checked at once, so a goal already met completes during startup.
        if (!obj.IsFinished)
        {
            obj.TaskFinishedFunc(player);
        }
    }
}
