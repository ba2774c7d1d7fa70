// The screens between runs through the host's scene: store, tasks, achievements, title, help, gift, music.
using System;
using Host;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Splits on the first slash only: "StoreUI/Blood/Cost" becomes "StoreUI" and "Blood/Cost", so
    /// only the top object goes through Program.Find.
    /// </summary>
    static GameObject Find(string path)
    {
        string[] p = path.Split('/', 2);
        // The rest of the path, which may still hold slashes, is looked up under that object's
        // transform; a one-segment path goes straight to Program.Find.
        return p.Length == 1 ? Program.Find(path) : Program.Find(p[0]).transform.Find(p[1]).gameObject;
    }
    static UILabel Label(string path) => Find(path).GetComponent<UILabel>();
    static UISprite Sprite(string path) => Find(path).GetComponent<UISprite>();
    /// <summary>
    /// Rows for tasks and achievements keep their claim button as the child GetRewardButton.
    /// </summary>
    static UIButton Button(string row) => Find(row + "/GetRewardButton").GetComponent<UIButton>();
    /// <summary>
    /// Resets the engine host and starts the program again, so a test can check what survives a
    /// restart.
    /// </summary>
    static void Relaunch() { EngineHost.Reset(); Program.Start(true); }

    [Fact]
    public void StoreSellsAnUpgradeAndOffersGoldWhenShort()
    {
        Program.Start(true);
        // 250 gold covers the first health upgrade but not the second: 200 is spent, which leaves
        // 50, and the next cost shown is 2000.
        DataManager.TotalGoldCount = 250;
        string log = "";
        // Every log line is appended to one string, so event names can be found anywhere in it.
        Action<string> listen = line => log += line;
        EngineHost.OnLog += listen;
        Do("tap SystemControl ShowShop");
        Do("tap StoreUI BuyXueliang");
        Assert.Equal(50, DataManager.TotalGoldCount);
        Assert.Equal(1, PlayerPrefs.GetInt("Key_Store_XueLiang"));
        Assert.Equal("50", Label("StoreUI/Gold").text);
        Assert.Equal("2000", Label("StoreUI/Blood/Cost").text);
        // A bar 27 wide and the description sprite S2 are what the store shows after one level is
        // bought.
        Assert.Equal(27, Sprite("StoreUI/Blood/Level").width);
        Assert.Equal("S2", Sprite("StoreUI/Blood/Describe").spriteName);
        Assert.Contains("consumebyupgradeHP", log);

        // A second buy with only 50 gold charges nothing and shows the direct-buy tip instead.
        Do("tap StoreUI BuyXueliang");
        Assert.Equal(50, DataManager.TotalGoldCount);
        Assert.True(Sys.MoneyTipForm_DirectBuy.activeSelf);
        // Buying gold logs billingPointUp, but without a billing callback the total still reads 50
        // after a second.
        Do("tap SystemControl BuyGold");
        Do("wait 1");
        Assert.Contains("billingPointUp", log);
        Assert.Equal(50, DataManager.TotalGoldCount);
        // The listener is removed so it does not stay on the host's event after this test.
        EngineHost.OnLog -= listen;

        Do("tap SystemControl CloseShop");
        Assert.False(Sys.StoreUI.activeSelf);
        Assert.True(Sys.MainUI.activeSelf);
    }

    [Fact]
    public void StoreLevelsStopAtTheTopAndCountTowardsFullAbilityAndTheNextRun()
    {
        Program.Start(true);
        // Starting the count at 3 lets the final level be seen raising it to 4.
        RunnerPlayer.RiseFullAbility_Ach = 3;
        // There is enough gold for all five paid levels, so each purchase goes through and takes
        // exactly the cost shown before it.
        DataManager.TotalGoldCount = 200000;
        Do("tap SystemControl ShowShop");
        // Each pass checks that the cost shown equals AppConfigs.Store_Pays_XueLiang at that level
        // and that exactly that much is taken.
        for (int level = 0; level < 5; level++)
        {
            int gold = DataManager.TotalGoldCount;
            Assert.Equal(AppConfigs.Store_Pays_XueLiang[level].ToString(), Label("StoreUI/Blood/Cost").text);
            Do("tap StoreUI BuyXueliang");
            Assert.Equal(gold - AppConfigs.Store_Pays_XueLiang[level], DataManager.TotalGoldCount);
        }
        // Past the top the cost reads 0, and a further tap neither charges nor opens the buy-gold
        // tip, unlike running short of gold.
        Assert.Equal("0", Label("StoreUI/Blood/Cost").text);
        int left = DataManager.TotalGoldCount;
        Do("tap StoreUI BuyXueliang");
        Assert.Equal(left, DataManager.TotalGoldCount);
        Assert.False(Sys.MoneyTipForm_DirectBuy.activeSelf);
        Assert.Equal(4, DataManager.RiseFullAbility_Ach);
        Do("wait 0.1");
        Assert.True(Find("Achievement8").GetComponent<Achievement_8>().IsFinished);

        Do("tap SystemControl CloseShop");
        Do("tap SystemControl DoStartGame");
        // Each store level adds one heart to the starting five: level 3 gives 8, and level 5, the
        // top, gives 10.
        Assert.Equal(10, RunnerPlayer.BloodNum);
    }

    [Fact]
    public void TaskFinishedInARunIsClaimedOnceAndKeptAfterARestart()
    {
        Program.Start(true);
        Do("tap SystemControl ShowTaskUI");
        // Claiming a task that is not finished pays nothing, so gold stays at the fresh profile's
        // 0.
        Do("tap Task4 GetReward");
        Assert.Equal(0, DataManager.TotalGoldCount);
        Do("tap SystemControl CloseTaskUI");

        Do("tap SystemControl DoStartGame");
        Assert.True(RunUntil(() => Sys.CurrentState == GameState.Normal, 10));
        RunnerPlayer.ChallengeCount = 1;    // task 4 of every day's set is a challenge won
        Do("wait 0.1");
        // The finish tip appears during the run itself, with the task's name in its label.
        Assert.True(Find("TaskFinishTips").activeSelf);
        Assert.Equal("挑战赛胜利一次", Label("TaskFinishTips/TaskName").text);
        Do("tap SystemControl PauseGame");
        Do("tap SystemControl LoadMainMenu");

        Do("tap SystemControl ShowTaskUI");
        Do("wait 0.1");
        // Once the task is done, its claim button is both enabled and visible.
        Assert.True(Button("Task4").isEnabled && Button("Task4").gameObject.activeSelf);
        // The reward amounts are read from the task itself, so the check works for whichever day's
        // set is loaded.
        TaskMsgBase task = Find("Task4").GetComponent<TaskMsg>().currentTask;
        int gold = DataManager.TotalGoldCount, drugs = DataManager.DrugCount;
        // Two taps in a row must pay once only.
        Do("tap Task4 GetReward");
        Do("tap Task4 GetReward");
        Do("wait 0.1");
        Assert.Equal(gold + task.RewardGoldCount, DataManager.TotalGoldCount);
        Assert.Equal(drugs + task.RewardDrugCount, DataManager.DrugCount);
        Assert.False(Button("Task4").isEnabled);

        // After a restart the claim stays spent: another tap pays nothing and the button stays
        // disabled.
        Relaunch();
        Do("tap SystemControl ShowTaskUI");
        Do("tap Task4 GetReward");
        Do("wait 0.1");
        Assert.Equal(gold + task.RewardGoldCount, DataManager.TotalGoldCount);
        Assert.False(Button("Task4").isEnabled);
    }

    [Fact]
    public void CoinTasksNeedTheirCountWithinTheirDistance()
    {
        Program.Start(true);
        // Adding specific task components to the rows fixes which tasks are checked, whatever the
        // day's set; Init is called on each before its check.
        TaskMsgBase thousand = Find("Task1").AddComponent<Task_Monday_1>();
        TaskMsgBase within500 = Find("Task2").AddComponent<Task_Tuesday_2>();
        thousand.Init();
        within500.Init();
        // 200 coins at 600 m finishes neither task: one needs 1000 coins, and the other's count
        // came too late, past 500 m.
        RunnerPlayer.TaskCoinCount = 200;
        RunnerPlayer.MeterCount = 600;
        thousand.TaskFinishedFunc(RunnerPlayer);
        within500.TaskFinishedFunc(RunnerPlayer);
        Assert.False(thousand.IsFinished || within500.IsFinished);

        // The same 200 coins at 400 m are within the 500 m limit, so that task now finishes.
        RunnerPlayer.MeterCount = 400;
        within500.TaskFinishedFunc(RunnerPlayer);
        Assert.True(within500.IsFinished);
        RunnerPlayer.TaskCoinCount = 1000;
        thousand.TaskFinishedFunc(RunnerPlayer);
        Assert.True(thousand.IsFinished);
    }

    [Fact]
    public void TaskSetFollowsTheDayAndActivationAndResetsWhenItChanges()
    {
        Program.Start(true);
        // Before activation the set follows the day of the month mod 3, so on the 14th it is
        // IsActiveDay_2 and the first row holds Task_IsActiveDay_2_1.
        string set = "IsActiveDay_" + DateTime.Now.Day % 3;
        Assert.Equal(set, DataManager.SaveDayOfWeek);
        Assert.NotNull(Find("Task1").GetComponent("Task_" + set + "_1"));
        // Progress saved under the current set must still be there after a restart.
        DataManager.SaveMeterCount = 40;

        Relaunch();
        Assert.Equal(40, RunnerPlayer.SaveMeterCount);

        DataManager.IsActived = true;
        // Activation together with a SaveDate of "0" makes the next start switch to the weekday
        // set and reset the saved meters to 0.
        DataManager.SaveDate = "0";
        Relaunch();
        string day = DateTime.Now.DayOfWeek.ToString();
        Assert.Equal(day, DataManager.SaveDayOfWeek);
        Assert.NotNull(Find("Task1").GetComponent("Task_" + day + "_1"));
        Assert.Equal(0, DataManager.SaveMeterCount);

        DataManager.SaveMeterCount = 40;
        Relaunch();    // the same day: the same set and its progress
        Assert.Equal(day, DataManager.SaveDayOfWeek);
        Assert.Equal(40, RunnerPlayer.SaveMeterCount);
    }

    [Fact]
    public void AchievementsShowSavedProgressAndAreClaimed()
    {
        Program.Start(true);
        // Both counts are saved and then read again after a restart, so the labels show saved
        // progress rather than values held in memory.
        DataManager.SaveMeterCount_Ach = 1234;
        DataManager.SaveJumpCount_Ach = 10000;
        Relaunch();
        Do("tap SystemControl ShowTaskUI");
        Do("tap SystemControl ShowAchievement");
        Do("wait 0.1");
        Assert.Equal("1234", Label("Achievement2/per/currentCount").text);
        Assert.Equal("10000", Label("Achievement9/per/currentCount").text);
        // At 1234 m the distance achievement is not done, so its claim button is hidden; the jump
        // one at 10000 pays 10000.
        Assert.False(Find("Achievement2/GetRewardButton").activeSelf);

        Do("tap Achievement9 GetReward");
        Assert.Equal(10000, DataManager.TotalGoldCount);
        // ShowTask switches back from achievements to the task list while the task screen stays
        // open.
        Do("tap SystemControl ShowTask");
        Assert.True(Sys.TaskContainer.activeSelf);
        Do("tap SystemControl CloseTaskUI");
        Assert.False(Sys.TaskUI.activeSelf);
    }

    [Fact]
    public void EightStartingHeartsFinishAchievement4AndItsClaimPaysOnce()
    {
        Program.Start(true);
        DataManager.GetInstance().SaveStoreLevel(StoreItemType.XueLiang, 3);   // 8 hearts
        Do("tap SystemControl DoStartGame");
        // A tenth of a second into the run is enough for the starting hearts to count towards the
        // achievement.
        Do("wait 0.1");
        Do("tap SystemControl LoadMainMenu");
        int gold = DataManager.TotalGoldCount;
        Do("tap SystemControl ShowTaskUI");
        Do("tap SystemControl ShowAchievement");
        Do("tap Achievement4 GetReward");
        Do("tap Achievement4 GetReward");
        Assert.Equal(gold + 10000, DataManager.TotalGoldCount);
    }

    [Fact]
    public void TitleLevelHelpAndGiftScreens()
    {
        Program.Start(true);
        DataManager.GetInstance().SaveGameLevel(3);
        Do("tap SystemControl ShowLevelUI");
        // Level 3 picks the sprites numbered 3, and the gold star is drawn 72 wide.
        Assert.Equal("PlayerLevel3", Sprite("GameLevelUI/PlayerLevel").spriteName);
        Assert.Equal("LevelTip03", Sprite("GameLevelUI/LevelTip").spriteName);
        Assert.Equal(72, Sprite("GameLevelUI/GoldStar").width);
        Do("tap SystemControl CloseLevelUI");
        Assert.Equal(GameState.Menu, Sys.CurrentState);

        Do("tap SystemControl ShowHelp");
        Do("wait 0.1");
        Assert.Equal("1.0", Label("HelpUI/Version").text);
        Do("tap SystemControl CloseHelp");
        Assert.False(Sys.HelpUI.activeSelf);

        Do("tap SystemControl ShowGiftUI");
        Assert.True(Sys.GiftUI.activeSelf);
        // On a fresh profile, opening the gift screen leaves 8888 gold and 6 drugs.
        Assert.Equal(8888, DataManager.TotalGoldCount);
        Assert.Equal(6, DataManager.DrugCount);
        Do("tap SystemControl CloseGiftUI");
        Assert.False(Sys.GiftUI.activeSelf);
    }

    [Fact]
    public void MusicFollowsTheGameAndTheActivitysSetting()
    {
        Program.Start(true);
        // The finally clears UNITY_MUSIC_CONTROL, so later tests never see the values set here.
        try
        {
            Do("tap SystemControl DoStartGame");
            Assert.Contains("music: game playing, not muted", Program.Show());
            Do("tap SystemControl PauseGame");
            Do("wait 0.1");
            Assert.Contains("music: none playing", Program.Show());
            // With the setting at "0", going back to the menu plays nothing and stays muted.
            Environment.SetEnvironmentVariable("UNITY_MUSIC_CONTROL", "0");
            Do("tap SystemControl LoadMainMenu");
            Do("wait 0.5");
            Assert.Contains("music: none playing, muted", Program.Show());

            // With "1", a paused run that returns to the menu plays the menu music unmuted.
            Environment.SetEnvironmentVariable("UNITY_MUSIC_CONTROL", "1");
            Do("tap SystemControl DoStartGame");
            Do("tap SystemControl PauseGame");
            Do("tap SystemControl LoadMainMenu");
            Assert.Contains("music: menu playing, not muted", Program.Show());
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_MUSIC_CONTROL", null);
        }
    }
}
