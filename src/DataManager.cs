/*
 * Keeps all local progress in Unity PlayerPrefs: coins, DrugCount, best distance, beginner and
 * activation flags, store upgrade levels, run and achievement counters, and challenge-mode account
 * data. Most values are static properties. They read through GetSavedInt or GetSavedString, which
 * give 0 or null for a missing key, and write through SaveValue_int or SaveValue_String, which
 * flush to disk on every call. A few setters do more: gold writes raise Event_GoldChanged on the
 * single instance from GetInstance, DrugCount writes refresh GameUIControl, and DrugBonus tops up
 * DrugCount. InitData wipes every saved key and writes the starting values.
 */
using UnityEngine;

public class DataManager
{
    /// <summary>
    /// Upgrade levels for the four StoreItemType values handled by GetStoreLevel and
    /// SaveStoreLevel. The string values are the saved key names, so changing one orphans existing
    /// saves.
    /// </summary>
    private const string Key_Store_Baibaoxiang = "Key_Store_Baibaoxiang";
    private const string Key_Store_CiTie = "Key_Store_CiTie";
    private const string Key_Store_HongJinBi = "Key_Store_HongJinBi";
    private const string Key_Store_XueLiang = "Key_Store_XueLiang";

    /// <summary>
    /// 金币数量
    /// </summary>
    private const string Key_GoldCount = "Key_GoldCount";

    /// <summary>
    /// 新手状态
    /// </summary>
    private const string Key_IsBegin = "Key_Begin";
    /// <summary>
    /// 是否是已经激活
    /// </summary>
    private const string Key_IsActivated = "Key_Activated";
    /// <summary>
    /// 失败次数
    /// </summary>
    private const string Key_Fail800Meter = "Key_Fail800Meter";
    /// <summary>
    /// 药剂数量
    /// </summary>
    private const string Key_TotalDrugCount = "Key_TotalDrugCount";
    /// <summary>
    /// 领取药剂
    /// </summary>
    private const string Key_DragBonused = "Key_DragBonused";
    /// <summary>
    /// 最大记录
    /// </summary>
    private const string Key_MaxRecord = "Key_MaxRecord";
    /// <summary>
    /// 音乐开关
    /// </summary>
    private const string Key_MusicsOn = "Key_MusicsOn";
    /// <summary>
    /// 等级
    /// </summary>
    private const string Key_GameLevel = "Key_GameLevel";
    /// <summary>
    /// 是否是第一次启动
    /// </summary>
    private const string Key_IsFirstLaunch = "Key_FirstLaunch";

    /// <summary>
    /// Plain counters. Each has a static property and a Save_/Get method pair, and both work on the
    /// same key.
    /// </summary>
    private const string Key_SaveJumpCount = "Key_SaveJumpCount";

    private const string Key_SaveRollCount = "Key_SaveRollCount";

    private const string Key_SaveMeterCount = "Key_SaveMeterCount";

    private const string Key_SavePlayGameTimes = "Key_SavePlayGameTimes";

    private const string Key_SaveTaskCoinCount = "Key_SaveTaskCoinCount";


    /// <summary>
    /// Achievement counters, kept under keys separate from the plain counters of the same name, so
    /// writing one never changes the other.
    /// </summary>
    private const string Key_SaveUseDragCount_Ach = "Key_SaveUseDragCount_Ach";

    private const string Key_SaveJumpCount_Ach = "Key_SaveJumpCount_Ach";

    private const string Key_SaveRollCount_Ach = "Key_SaveRollCount_Ach";

    private const string Key_SaveMeterCount_Ach = "Key_SaveMeterCount_Ach";

    private const string Key_SaveEatBaoxiangCount_Ach = "Key_SaveEatBaoxiangCount_Ach";

    private const string Key_RiseFullAbility_Ach = "Key_RiseFullAbility_Ach";

    /// <summary>
    /// Several stored key strings differ from their constant names, such as Key_Saveday here and
    /// Key_Begin, Key_Activated and Key_FirstLaunch above. Only the string value matters to saved
    /// data.
    /// </summary>
    private const string Key_SaveDayOfWeek = "Key_Saveday";

    private const string Key_SaveDate = "Key_SaveDate";



    //挑战模式页面新添加的临时变量
    private const string Key_IsFirstChallenge = "Key_IsFirstChallenge";
    /// <summary>
    /// InitData rewrites the challenge quota values after wiping, but not UserID, UserName,
    /// UserOrder, LastDateTime or LoginTimes, so those read as null or 0 afterwards.
    /// </summary>
    private const string Key_UserID = "Key_UserID";
    private const string Key_UserName = "Key_UserName";
    private const string Key_UserOrder = "Key_UserOrder";
    private const string Key_ChallengeTimes = "Key_ChallengeTimes";
    private const string Key_UpdateChallengeTimes = "Key_UpdateChallengeTimes";
    private const string Key_LastDateTime = "Key_LastDateTime";
    private const string Key_ChallengePiece = "Key_ChallengePiece";
    private const string Key_TotalTime = "Key_TotalTime";
    private const string Key_TotalPayMoneyCount = "Key_TotalPayMoneyCount";
    private const string Key_LoginTimes = "Key_LoginTimes";
    private const string Key_ChargeRequestTimes = "Key_ChargeRequestTimes";
    /// <summary>
    /// Created on the first GetInstance call. It holds the Event_GoldChanged subscribers that the
    /// static TotalGoldCount setter raises.
    /// </summary>
    static DataManager Instance;

    private DataManager()
    {
    }

    /// <summary>
    /// Raised after every TotalGoldCount write, including those from InitData and
    /// AddToTatalGoldCount, with the value read back from storage.
    /// </summary>
    public event delegate_TotalGoldCountChange Event_GoldChanged;

    /// <summary>
    /// 周激活时间
    /// </summary>
    public static string SaveDayOfWeek
    {
        set
        {
            SaveValue_String(Key_SaveDayOfWeek,value);
        }

        // Null until first saved, as for every string value read through GetSavedString.
        get { return GetSavedString(Key_SaveDayOfWeek); }
    }

    public static string SaveDate
    {
        set
        {
            SaveValue_String(Key_SaveDate, value);
        }

        get { return GetSavedString(Key_SaveDate); }
    }

    /// <summary>
    ///用户ID 
    /// </summary>
    public static string UserID
    {
        get
        {
            return GetSavedString(Key_UserID);
        }
        set
        {
            SaveValue_String(Key_UserID, value);
        }
    }

    public static string UserName
    {
        get
        {
            // Stored URL-escaped and unescaped on read, so the raw saved text differs from the
            // name callers see.
            return WWW.UnEscapeURL(GetSavedString(Key_UserName));
        }
        set
        {
            SaveValue_String(Key_UserName, WWW.EscapeURL(value));

        }
    }

    public static int UserOrder
    {
        get
        {

            return GetSavedInt(Key_UserOrder);
        }
        set
        {
            SaveValue_int(Key_UserOrder, value);
        }
    }

    public static int ChallengeTimes
    {
        get
        {
            return GetSavedInt(Key_ChallengeTimes);
        }
        set
        {
            SaveValue_int(Key_ChallengeTimes, value);
        }
    }

    public static bool IsUpdateChallengeTimes
    {
        get
        {
            string v = GetSavedString(Key_UpdateChallengeTimes);
            // Stored as bool.ToString text, so only True reads as true. A missing key gives null
            // and reads false.
            if (v == "True")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            SaveValue_String(Key_UpdateChallengeTimes, value.ToString());
        }
    }
    public static string LastDateTime
    {
        get
        {
            return GetSavedString(Key_LastDateTime);
        }
        set
        {
            SaveValue_String(Key_LastDateTime, value);
        }
    }

    public static int ChallengePiece
    {
        get
        {
            return GetSavedInt(Key_ChallengePiece);
        }
        set
        {
            SaveValue_int(Key_ChallengePiece, value);
        }
    }
    public static int TotalTime
    {
        get
        {
            return GetSavedInt(Key_TotalTime);
        }
        set
        {
            SaveValue_int(Key_TotalTime, value);
        }   
    }
    public static int TotalPayMoneyCount
    {
        get
        {
            return GetSavedInt(Key_TotalPayMoneyCount);
        }
        set
        {
            SaveValue_int(Key_TotalPayMoneyCount, value);
        }
    }
    public static int LoginTimes
    {
        get
        {
            return GetSavedInt(Key_LoginTimes);
        }
        set
        {
            SaveValue_int(Key_LoginTimes, value);
        }
    }
    public static int ChargeRequestTimes
    {
        get
        {
            return GetSavedInt(Key_ChargeRequestTimes);
        }
        set
        {
            SaveValue_int(Key_ChargeRequestTimes, value);
        }
    }

    public static int SaveJumpCount
    {
        set
        {
            SaveValue_int(Key_SaveJumpCount, value);
        }
        get
        {
            return GetSavedInt(Key_SaveJumpCount);
        }
    }

    public static int SaveRollCount
    {
        set
        {
            SaveValue_int(Key_SaveRollCount, value);
        }
        get
        {
            return GetSavedInt(Key_SaveRollCount);
        }
    }

    public static int SaveMeterCount
    {
        set
        {
            SaveValue_int(Key_SaveMeterCount, value);
        }
        get
        {
            return GetSavedInt(Key_SaveMeterCount);
        }
    }

    public static int SavePlayGameTimes
    {
        set
        {
            SaveValue_int(Key_SavePlayGameTimes, value);
        }
        get
        {
            return GetSavedInt(Key_SavePlayGameTimes);
        }
    }

    public static int SaveTaskCoinCount
    {
        set
        {
            SaveValue_int(Key_SaveTaskCoinCount, value);
        }
        get
        {
            return GetSavedInt(Key_SaveTaskCoinCount);
        }
    }

    public static int SaveUseDragCount_Ach
    {
        set
        {
            SaveValue_int(Key_SaveUseDragCount_Ach, value);
        }
        get
        {
            return GetSavedInt(Key_SaveUseDragCount_Ach);
        }
    }


    public static int SaveJumpCount_Ach
    {
        set
        {
            SaveValue_int(Key_SaveJumpCount_Ach, value);
        }
        get
        {
            return GetSavedInt(Key_SaveJumpCount_Ach);
        }
    }


    public static int SaveRollCount_Ach
    {
        set
        {
            SaveValue_int(Key_SaveRollCount_Ach, value);
        }
        get
        {
            return GetSavedInt(Key_SaveRollCount_Ach);
        }
    }


    public static int SaveMeterCount_Ach
    {
        set
        {
            SaveValue_int(Key_SaveMeterCount_Ach, value);
        }
        get
        {
            return GetSavedInt(Key_SaveMeterCount_Ach);
        }
    }


    public static int SaveEatBaoxiangCount_Ach
    {
        set
        {
            SaveValue_int(Key_SaveEatBaoxiangCount_Ach, value);
        }
        get
        {
            return GetSavedInt(Key_SaveEatBaoxiangCount_Ach);
        }
    }


    public static int RiseFullAbility_Ach
    {
        set
        {
            SaveValue_int(Key_RiseFullAbility_Ach, value);
        }
        get
        {
            return GetSavedInt(Key_RiseFullAbility_Ach);
        }
    }


    public static DataManager GetInstance()
    {
        // Locks on the type object so two threads cannot each create an instance.
        lock (typeof(DataManager))
        {
            if (Instance == null)
            {
                Instance = new DataManager();
            }
            return Instance;
        }
    }


    /// <summary>
    /// Starts a fresh profile. DeleteAll runs first, so every key not rewritten below falls back to
    /// 0 or null. That includes game level, store levels, the music setting, user data and
    /// IsFirstLaunch, which then reads true. Each later assignment flushes to disk separately.
    /// </summary>
    public void InitData()
    {
        Debug.Log("InitAllData");
        PlayerPrefs.DeleteAll();
        IsBeginner = true;
        // Raises Event_GoldChanged with 0 for any subscriber already attached.
        TotalGoldCount = 0;
        IsActived = false;
        DrugCount = 0;
        MaxRecord = 0;
        // Must come after DrugCount = 0. Writing 0 makes the DrugBonus setter set DrugCount to
        // AppConfigs.DefaultDrugNumber and store 1, so the profile starts with that count.
        DrugBonus = 0;
        SaveRollCount=0;
        SaveRollCount_Ach=0;
        SaveTaskCoinCount=0;
        SaveUseDragCount_Ach=0;
        SaveMeterCount_Ach=0;
        SavePlayGameTimes=0;

        SaveJumpCount = 0;
        SaveJumpCount_Ach=0;
        SaveEatBaoxiangCount_Ach=0;
        SaveMeterCount = 0;
        RiseFullAbility_Ach=0;

        IsFirstChallenge = true;
        IsUpdateChallengeTimes = true;
        // A fresh profile starts with 5 challenge attempts.
        ChallengeTimes = 5;
        ChallengePiece = 0;
        TotalTime = 0;
        TotalPayMoneyCount = 0;
        ChargeRequestTimes = 0;
    }

    public delegate void delegate_TotalGoldCountChange(int currentTotalGoldCount);

    /// <summary>
    /// 获取或者保存的金币总量
    /// </summary>
    public static int TotalGoldCount
    {
        get
        {
            return GetSavedInt(Key_GoldCount);
        }

        set
        {
            // The value is stored first, then the event receives it re-read from PlayerPrefs, so
            // subscribers see what was saved.
            SaveValue_int(Key_GoldCount, value);
            if (GetInstance().Event_GoldChanged != null)
            {
                GetInstance().Event_GoldChanged(TotalGoldCount);
            }
        }
    }


    public static int DrugCount
    {
        get
        {
            return GetSavedInt(Key_TotalDrugCount);
        }
        set
        {
            // No limit is applied here. SaveCurrentDragCount is the path that caps at 9.
            SaveValue_int(Key_TotalDrugCount, value);

            // Instance can be absent or destroyed outside a run. The Unity object test then skips
            // the label refresh.
            if (GameUIControl.Instance)
            {
                GameUIControl.Instance.UpdateDrugCount();
            }
        }
    }

    public static int MaxRecord
    {
        get
        {
            int record = GetSavedInt(Key_MaxRecord);
            // The read value never goes below 500, while the stored one stays raw. Saved 320 reads
            // 500, saved 812 reads 812, and a missing key reads 500.
            if (record <= 500)
                record = 500;
            return record;
        }

        set
        {

            SaveValue_int(Key_MaxRecord, value);
        }
    }

    /// <summary>
    /// 新手药剂
    /// </summary>
    public static int DrugBonus
    {
        get
        {
            return GetSavedInt(Key_DragBonused);
        }
        set
        {
            // Any nonzero value is simply stored. Writing 0 sets DrugCount to
            // AppConfigs.DefaultDrugNumber, replacing the current count rather than adding to it,
            // and then stores 1, so DrugBonus never stays 0 after a write.
            SaveValue_int(Key_DragBonused, value);

            if (GetSavedInt(Key_DragBonused) == 0)
            {
                DrugCount = AppConfigs.DefaultDrugNumber;

                SaveValue_int(Key_DragBonused, 1);
            }
        }
    }


    private static int GetSavedInt(string key)
    {
        // A missing key reads 0, so unset counters, levels and flags all start at zero or false.
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        else
        {
            return 0;
        }

    }

    private static void SaveValue_int(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
        // Flushes on every write, so each setter costs a disk save, and sequences such as InitData
        // save once per value.
        PlayerPrefs.Save();
    }

    private static void SaveValue_String(string key, string v)
    {
        PlayerPrefs.SetString(key, v);
        PlayerPrefs.Save();
    }


    private static string GetSavedString(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        else
        {
            // Null, not an empty string, marks a never-saved key.
            return null;
        }
    }


    public int GetStoreLevel(StoreItemType type)
    {
        // StoreItemType values other than these four read 0, and SaveStoreLevel ignores them.
        if (type == StoreItemType.BaoXiang)
        {
            return GetSavedInt(Key_Store_Baibaoxiang);
        }
        else if (type == StoreItemType.CiTie)
        {
            return GetSavedInt(Key_Store_CiTie);
        }
        else if (type == StoreItemType.HongJinBi)
        {
            return GetSavedInt(Key_Store_HongJinBi);
        }
        else if (type == StoreItemType.XueLiang)
        {
            return GetSavedInt(Key_Store_XueLiang);
        }
        return 0;
    }

    public void SaveStoreLevel(StoreItemType type, int level)
    {
        if (type == StoreItemType.BaoXiang)
        {
            SaveValue_int(Key_Store_Baibaoxiang, level);
        }
        else if (type == StoreItemType.CiTie)
        {
            SaveValue_int(Key_Store_CiTie, level);
        }
        else if (type == StoreItemType.HongJinBi)
        {
            SaveValue_int(Key_Store_HongJinBi, level);
        }
        else if (type == StoreItemType.XueLiang)
        {
            SaveValue_int(Key_Store_XueLiang, level);
        }
    }

    public void SaveGameLevel(int level)
    {
        // Only raises the saved level. With 3 saved, SaveGameLevel(2) does nothing and
        // SaveGameLevel(4) stores 4.
        if (level > GetSavedInt(Key_GameLevel))
            SaveValue_int(Key_GameLevel, level);

    }

    public int GetGameLevel()
    {
        return GetSavedInt(Key_GameLevel);
    }

    public void AddToTatalGoldCount(int addedGoldCount)
    {
        // Reads, adds and writes through TotalGoldCount, so a negative amount subtracts and the
        // gold event fires once.
        TotalGoldCount += addedGoldCount;
    }

    public static bool IsBeginner
    {
        get
        {
            int isBegin = GetSavedInt(Key_IsBegin);
            // Only a stored 1 counts as true. A missing key or any other number gives false.
            if (isBegin == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        set
        {
            if (value == true)
            {
                SaveValue_int(Key_IsBegin, 1);
            }
            else
            {
                SaveValue_int(Key_IsBegin, 0);
            }
        }
    }

    public static bool IsFirstChallenge
    {
        get
        {
            int isFirstChallenge = GetSavedInt(Key_IsFirstChallenge );
            if (isFirstChallenge == 1)
            {
                return true;
            }
            
                return false;
            
        }

        set
        {
            if (value == true)
            {
                SaveValue_int(Key_IsFirstChallenge, 1);
            }
            else
            {
                SaveValue_int(Key_IsFirstChallenge, 0);
            }
        }
    }




    /// <summary>
    /// 设置失败次数+1
    /// </summary>
    public void SetFail800MeterAdd()
    {
        // Read, increment and save, counting from 0 when the key is missing. ClearFail800Meter and
        // BeginnerEnd reset it.
        int fail800_Meter = GetSavedInt(Key_Fail800Meter);
        fail800_Meter++;
        SaveValue_int(Key_Fail800Meter, fail800_Meter);
    }

    /// <summary>
    /// 清除失败次数
    /// </summary>
    public void ClearFail800Meter()
    {
        SaveValue_int(Key_Fail800Meter, 0);
    }

    /// <summary>
    /// 新手引导结束
    /// </summary>
    public void BeginnerEnd()
    {
        // Stores the same value as IsBeginner = false, followed by a reset of the failure count.
        SaveValue_int(Key_IsBegin, 0);

        ClearFail800Meter();
    }


    public static bool IsActived
    {
        get
        {
            int isActivated = GetSavedInt(Key_IsActivated);

            if (isActivated == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        set
        {
            if (value == true)
            {
                SaveValue_int(Key_IsActivated, 1);
            }
            else
            {
                SaveValue_int(Key_IsActivated, 0);
            }
        }
    }

    public int GetCurrentDragCount()
    {
        return DrugCount;
    }

    public void SaveCurrentDragCount(int newCount)
    {
        // Caps at 9 before the DrugCount setter runs, so 12 becomes 9. Lower values, including
        // negatives, pass through unchanged.
        if (newCount > 9)
            newCount = 9;

        DrugCount = newCount;
    }

    public int GetMusicOnOff()
    {
        // Raw stored int; a missing key reads 0.
        return GetSavedInt(Key_MusicsOn);
    }

    public void SetMusicOnOff(int onoff)
    {
        SaveValue_int(Key_MusicsOn, onoff);
    }


    public static bool IsFirstLaunch
    {
        get
        {
            // Inverted storage: 1 means already launched, so a missing key, as after InitData,
            // reads as a first launch.
            int isLaunched = GetSavedInt(Key_IsFirstLaunch);
            if (isLaunched == 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            if (value == true)
            {
                SaveValue_int(Key_IsFirstLaunch, 0);
            }
            else
            {
                SaveValue_int(Key_IsFirstLaunch, 1);
            }
        }
    }









    /// <summary>
    /// Writes the same key as the SaveJumpCount property. The Save_ and Get methods that follow are
    /// instance-method routes to the same stored counters.
    /// </summary>
    public void Save_JumpCount(int count)
    {
        SaveValue_int(Key_SaveJumpCount, count);
    }

    public int GetSaveJumpCount()
    {
        return SaveJumpCount;
    }



    public void Save_RollCount(int count)
    {
        SaveValue_int(Key_SaveRollCount, count);
    }

    public int GetSaveRollCount()
    {
        return SaveRollCount;
    }

    public void Save_MeterCount(int count)
    {
        SaveValue_int(Key_SaveMeterCount, count);
    }

    public int GetSaveMeterCount()
    {
        return SaveMeterCount;
    }

    public void Save_PlayGameTimes(int count)
    {
        SaveValue_int(Key_SavePlayGameTimes, count);
    }

    public int GetSavePlayGameTimes()
    {
        return SavePlayGameTimes;
    }





    public void Save_TaskCoinCount(int count)
    {
        SaveValue_int(Key_SaveTaskCoinCount, count);
    }

    public int GetSaveTaskCoinCount()
    {
        return SaveTaskCoinCount;
    }




    public void Save_UseDragCount(int count)
    {
        // Writes the _Ach key despite the method name, and GetSaveUseDragCount reads that same
        // key. No plain use counter exists.
        SaveValue_int(Key_SaveUseDragCount_Ach, count);
    }

    public int GetSaveUseDragCount()
    {
        return SaveUseDragCount_Ach;
    }


    public void Save_JumpCount_Ach(int count)
    {
        SaveValue_int(Key_SaveJumpCount_Ach, count);
    }

    public int GetSaveJumpCount_Ach()
    {
        return SaveJumpCount_Ach;
    }


    public void Save_RollCount_Ach(int count)
    {
        SaveValue_int(Key_SaveRollCount_Ach, count);
    }

    public int GetSaveRollCount_Ach()
    {
        return SaveRollCount_Ach;
    }


    public void Save_MeterCount_Ach(int count)
    {
        SaveValue_int(Key_SaveMeterCount_Ach, count);
    }

    public int GetSaveMeterCount_Ach()
    {
        return SaveMeterCount_Ach;
    }


    public void Save_EatBaoxiangCount_Ach(int count)
    {
        SaveValue_int(Key_SaveEatBaoxiangCount_Ach, count);
    }

    public int GetSaveEatBaoxiangCount_Ach()
    {
        return SaveEatBaoxiangCount_Ach;
    }


    public void Save_RiseFullAbility_Ach(int count)
    {
        SaveValue_int(Key_RiseFullAbility_Ach, count);
    }

    public int GetRiseFullAbility_Ach()
    {
        return RiseFullAbility_Ach;
    }


}
