// During a run and after it, through the host's scene; a trigger the runner meets is sent as OnTriggerEnter.
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class RunAfterTests : EngineTest
{
    static Statistics3d Stats { get { return Sys.Statics3dIns; } }
    static bool Normal { get { return Sys.CurrentState == GameState.Normal; } }

    /// <summary>
    /// Starts the program, taps DoStartGame and waits up to 10 seconds for the Normal state.
    /// </summary>
    static void StartRun()
    {
        Program.Start(true);
        Do("tap SystemControl DoStartGame");
        Assert.True(RunUntil(() => Normal, 10));
    }

    static GameObject Hit(GameObject go)
    {
        // Sends the object's own collider, or adds a BoxCollider when it has none, so a bare
        // tagged object can stand for any obstacle or item.
        RunnerPlayer.SendMessage("OnTriggerEnter", go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>());
        return go;
    }

    /// <summary>
    /// Names and tags the object with the same string; Unity rejects a tag that is not defined in
    /// the project.
    /// </summary>
    static GameObject Hit(string tag) { return Hit(new GameObject(tag) { tag = tag }); }

    // Plays until done; true when that took min to max seconds of game time.
    static bool Took(Func<bool> done, float min, float max)
    {
        float start = Time.time;
        // Play gets twice max, so a result that comes too late fails the range check rather than
        // the timeout: with 2.9 and 3.5 it may run for 7 seconds, but only 2.9 to 3.5 passes.
        return Play(done, max * 2) && Time.time - start >= min && Time.time - start <= max;
    }

    [Fact]
    public void CoinsAddTheirTableValueToGoldScoreAndSavedTotal()
    {
        StartRun();
        Assert.True(RunUntil(() => Stats.CurrentGoldCount > 0, 10));
        // The first coin on a fresh run gives 1 gold and 200 score.
        Assert.Equal(new[] { 1, 200 }, new[] { Stats.CurrentGoldCount, Stats.CurrentScore });
        Assert.True(RunUntil(() => Sys.GoldAnim.activeSelf, 2));   // the "+N" popup, then it hides
        // While the popup shows, the game UI's Coins label matches the run's gold.
        Assert.Equal(Stats.CurrentGoldCount.ToString(), Sys.GameUI.transform.Find("Coins").GetComponent<UILabel>().text);
        Assert.True(RunUntil(() => !Sys.GoldAnim.activeSelf, 2));

        DataManager.GetInstance().SaveStoreLevel(StoreItemType.HongJinBi, 5);
        Stats.CurrentMeter = 5000;
        Straight road = MapUpdate.Instance.go_CurrentRoad.GetComponent<Straight>();
        road.ResetAll();
        // With HongJinBi at level 5 and 5000 m, ResetAll gives the road's first six coins the
        // values 1, 3, 5, 5, 5 and 1.
        Assert.Equal(new[] { 1, 3, 5, 5, 5, 1 }, road.Coins.Take(6).Select(c => c.CoinCount));
        int gold = Stats.CurrentGoldCount;
        // The runner is put on the last coin worth 5, and gold must rise by exactly 5 within 0.2
        // seconds.
        Runner.position = road.Coins.Last(c => c.CoinCount == 5).transform.position;
        Assert.True(RunUntil(() => Stats.CurrentGoldCount == gold + 5, 0.2f));
        // The prefs are reloaded so the comparison reads the saved total, not one held in memory.
        EngineHost.ReloadPrefs();
        Assert.Equal(Stats.CurrentGoldCount, PlayerPrefs.GetInt("Key_GoldCount"));
    }

    [Fact]
    public void MagnetDrawsCoinsForItsStoreLevelTimeThenEnds()
    {
        StartRun();
        DataManager.GetInstance().SaveStoreLevel(StoreItemType.CiTie, 1);
        Hit((GameObject)UnityEngine.Object.Instantiate(Sys.CiTie));
        // Magnet level 1 gives 15 seconds, and both the runner's magnet animation and the screen
        // effect turn on.
        Assert.True(Player.CiTieTime == 15 && RunnerPlayer.CiTieAnim.activeSelf && Sys.CiTieEffectAnim.activeSelf);
        Do("tilt -0.6");   // off the line of coins: only the magnet brings them
        Do("wait 2");
        Assert.True(Stats.CurrentGoldCount > 0);
        Do("tilt 0");
        // Within 30 seconds the magnet must end and both animations must turn off.
        Assert.True(Play(() => !Player.CiTieAction, 30));
        Assert.False(RunnerPlayer.CiTieAnim.activeSelf || Sys.CiTieEffectAnim.activeSelf);
    }

    [Fact]
    public void TreasureBoxAddsItsLevelGoldAndSavesTheCount()
    {
        StartRun();
        DataManager.GetInstance().SaveStoreLevel(StoreItemType.BaoXiang, 3);
        int gold = Stats.CurrentGoldCount, score = Stats.CurrentScore;
        GameObject box = Hit((GameObject)UnityEngine.Object.Instantiate(Sys.BaoXiang));
        // Box level 3 adds 80 gold and 1000 score; the saved total equals the run's gold plus 80
        // because the profile starts with none.
        Assert.Equal(new[] { gold + 80, score + 1000, gold + 80, 1 },
            new[] { Stats.CurrentGoldCount, Stats.CurrentScore, DataManager.TotalGoldCount, PlayerPrefs.GetInt("Key_SaveEatBaoxiangCount_Ach") });
        Assert.False(box.activeSelf);
    }

    [Fact]
    public void SmallObstacleCostsAHeartShakesAndBringsTheCatchersFor10s()
    {
        StartRun();
        Hit("SMALLBARRIER");
        // Five hearts minus one leaves four, and the lost-HP popup reads 1.
        Assert.Equal(4, RunnerPlayer.hearts.Count(h => h.activeSelf));
        Assert.True(Sys.LostHPAnim.activeSelf && Sys.LostHPAnim.GetComponentInChildren<UILabel>().text == "1");
        Do("wait 0.1");
        Assert.Contains("camera shaking", Program.Show());
        // The catchers must leave between 9.5 and 11 seconds after the hit.
        Assert.True(Took(() => !Sys.CatcherLeft.activeSelf && !Sys.CatcherRight.activeSelf, 9.5f, 11));
    }

    [Theory]
    [InlineData("GF_SHIQIAOTIAO", 4, GameState.Normal)]
    [InlineData("BARRIER", 5, GameState.QueryRevive)]
    [InlineData("CATCHER", 5, GameState.QueryRevive)]
    public void EachTagCostsItsHearts(string tag, int hearts, GameState state)
    {
        StartRun();
        Hit(tag);
        Assert.Equal(hearts, RunnerPlayer.hearts.Count(h => h.activeSelf));
        Assert.Equal(state, Sys.CurrentState);
    }

    [Fact]
    public void MissingTheJumpOverWaterCostsAllHearts()
    {
        StartRun();
        MapUpdate.Instance.MeterCurrentRun = 900;   // the roads built from here on are layout 2's, with water
        Assert.True(Play(() => !Normal, 120, jumpWater: false));
        Assert.Equal(GameState.QueryRevive, Sys.CurrentState);
        // Falling in the water shows 99 on the lost-HP popup and clears every heart.
        Assert.Equal("99", Sys.LostHPAnim.GetComponentInChildren<UILabel>().text);
        Assert.Equal(0, RunnerPlayer.hearts.Count(h => h.activeSelf));
    }

    [Fact]
    public void EachRoadHoldsOneBoxAndOneMagnetAndABoxPaysOnce()
    {
        StartRun();
        var roads = new System.Collections.Generic.HashSet<Straight>();
        int boxes = 0;
        Assert.True(Play(() =>
        {
            // Between two checks the box count may rise by one at most, so a box that paid twice
            // would fail here.
            Assert.InRange(DataManager.SaveEatBaoxiangCount_Ach - boxes, 0, 1);
            boxes = DataManager.SaveEatBaoxiangCount_Ach;
            foreach (Straight road in MapUpdate.Instance.ActiveGameObjects.Select(g => g.GetComponent<Straight>()).Where(s => s != null))
            {
                roads.Add(road);
                // Each active road may hold at most one box and at most one magnet.
                Assert.True(road.GetComponentsInChildren<Transform>().Count(t => t.tag == "BAOXIANG") <= 1);
                Assert.True(road.GetComponentsInChildren<Transform>().Count(t => t.tag == "CITIE") <= 1);
            }
            // Play stops once ten distinct roads have been seen and at least one box has been
            // taken.
            return roads.Count >= 10 && boxes > 0;
        }, 150));
    }

    [Fact]
    public void LastHeartKeepsTheCatchersThenTheStoreQuestionLeadsToRevive()
    {
        StartRun();
        for (int i = 0; i < 4; i++) Hit("SMALLBARRIER");
        // With one heart left, neither catcher leaves and the run does not end within 12 seconds,
        // unlike the 10-second retreat after a single hit.
        Assert.False(Play(() => !Sys.CatcherLeft.activeSelf || !Normal, 12));
        Hit("SMALLBARRIER");
        // The fifth small hit asks whether to go to the store rather than asking about revive.
        Assert.True(Sys.CurrentState == GameState.QueryGotoStore && Sys.GameObjectQueryGotoStore.activeSelf);
        Do("tap SystemControl ShowShop");
        Assert.True(Sys.StoreUI.activeSelf);
        Do("tap SystemControl CloseShop");
        // Closing the store leads to the revive question within 3 seconds.
        Assert.True(RunUntil(() => Sys.QueryReviveUI.activeSelf, 3));

        DataManager.GetInstance().SaveStoreLevel(StoreItemType.XueLiang, 5);   // the top: 10 hearts
        Do("tap SystemControl LoadNewGame");
        Assert.True(RunUntil(() => Normal, 10));
        // Ten hits empty the top level's ten hearts and end the run.
        for (int i = 0; i < 10; i++) Hit("SMALLBARRIER");
        Assert.Equal(GameState.QueryRevive, Sys.CurrentState);
    }

    [Fact]
    public void ReviveSpendsADrugAndRunsOnFromTheNearestRevivePoint()
    {
        StartRun();
        Hit("SMALLBARRIER");
        Hit("WATER");
        Assert.True(RunUntil(() => Sys.ReviveCountDownNum.text == "9", 3));
        // The spot where the runner fell is kept so the nearest revive point can be worked out.
        Vector3 fell = Runner.position;
        Do("tap SystemControl Revive");
        // The fresh profile's single drug is spent, which leaves 0.
        Assert.Equal(0, DataManager.DrugCount);
        Transform road = MapUpdate.Instance.go_CurrentRoad.transform;
        // Of the current road's revive points, the one closest to where the runner fell is
        // expected.
        Vector3 point = road.GetComponent<Straight>().PlayerRevivePosition.Select(p => p.transform.position).OrderBy(p => Vector3.Distance(p, fell)).First();
        Assert.True(Runner.position == point && Runner.forward == road.forward);
        // A countdown of about 3 seconds comes before the run is Normal again.
        Assert.True(Took(() => Normal, 2.9f, 3.5f));
        // Revive refills the hearts to five, even though one was lost before the fall.
        Assert.Equal(5, RunnerPlayer.BloodNum);
        Do("wait 0.5");
        Assert.True(Vector3.Distance(point, Runner.position) > 3);
    }

    [Fact]
    public void WithoutDrugsOnlyAPaidPurchaseLeadsToRevive()
    {
        StartRun();
        DataManager.DrugCount = 0;
        Hit("BARRIER");
        Assert.True(RunUntil(() => Sys.QueryBuyDragUI.activeSelf, 3));
        Do("tap SystemControl BuyDrag");
        Do("wait 1");
        // The BuyDrag tap alone grants nothing: the state, the question and the drug count all
        // stay as they were.
        Assert.True(Sys.CurrentState == GameState.QueryBuyDrag && Sys.QueryBuyDragUI.activeSelf && DataManager.DrugCount == 0);

        // Only the billing callback completes the purchase, giving Money_2BuyDragCount drugs and
        // switching to the revive question.
        Sys.AndroidPlugin.billingPointCB(AndroidPlugins.BuyDragID + "2");
        Assert.Equal(AppConfigs.Money_2BuyDragCount, DataManager.DrugCount);
        Assert.True(Sys.QueryReviveUI.activeSelf && !Sys.QueryBuyDragUI.activeSelf);
    }

    [Fact]
    public void GameOverSavesLevelAndRecordThatOnlyRiseThenMenuOrNewRun()
    {
        StartRun();
        MapUpdate.Instance.MeterCurrentRun = 1600;
        // 1600 m beats the fresh record of 0, so the new-record tip appears within a second.
        Assert.True(RunUntil(() => Sys.GameTip_NewRecord.activeSelf, 1));
        Do("wait 0.1");
        GoodTip tip = Sys.GameTip_NewRecord.GetComponent<GoodTip>();
        // The tip's screen y must lie between 0 and the screen height, with half a pixel of slack.
        Assert.InRange(tip.LookAtCamera.WorldToScreenPoint(tip.transform.position).y, 0, Screen.height + 0.5f);
        Hit("WATER");
        Assert.True(Took(() => Sys.GameFailUI.activeSelf, 10, 13));   // the revive question ran out
        int record = Stats.CurrentMeter;
        EngineHost.ReloadPrefs();
        // After the prefs are reloaded, the saved level is 3 and the saved record is the distance
        // of the run that ended.
        Assert.Equal(new[] { 3, record }, new[] { DataManager.GetInstance().GetGameLevel(), DataManager.MaxRecord });

        Do("tap SystemControl LoadNewGame");
        Assert.True(Sys.CurrentState == GameState.PrepareRun && Runner.gameObject.activeSelf);
        Assert.True(RunUntil(() => Normal, 10));
        // A shorter second run that ends at 600 m must leave both the level and the record
        // unchanged.
        MapUpdate.Instance.MeterCurrentRun = 600;
        Do("wait 0.1");
        Do("tap SystemControl GameFail");
        Assert.Equal(new[] { 3, record }, new[] { DataManager.GetInstance().GetGameLevel(), DataManager.MaxRecord });

        Do("tap SystemControl LoadMainMenu");
        Assert.True(Sys.CurrentState == GameState.Menu && Sys.MainUI.activeSelf && !Sys.GameFailUI.activeSelf);
        Assert.False(Runner.gameObject.activeSelf || Sys.CatcherLeft.activeSelf);
        // Back at the menu, the run's meters and gold and the map's distance are expected to add
        // up to 0.
        Assert.Equal(0, Stats.CurrentMeter + Stats.CurrentGoldCount + MapUpdate.Instance.GetCurrentMetersRun());
    }

    [Fact]
    public void ANewGameReturnsEveryPassedRoadAndCleansThePool()
    {
        StartRun();
        MapUpdate map = MapUpdate.Instance;
        map.CleanExpired = false;    // passed roads wait for the new game
        Assert.True(Play(() => map.go_ExpiredRoads.Count >= 2, 60));
        GameObject[] passed = map.go_ExpiredRoads.ToArray();
        // An object is put into the PLAIN pool so the new game can be seen emptying it.
        Pool.GetInstance().FreeObject("PLAIN", new object());

        Do("tap SystemControl LoadNewGame");
        Do("wait 1");
        // Each passed road must be destroyed, which Unity's bool operator reports as false, or
        // inactive, or in use as the current or next turn.
        Assert.All(passed, go => Assert.True(!go || !go.activeSelf || go == map.go_CurrentTurn || go == map.go_NextTurn));
        Assert.Equal(0, Pool.GetInstance().CheckPoolObjCount("PLAIN"));
    }

    [Fact]
    public void PauseStopsTheRunAndReturnCountsDown3s()
    {
        StartRun();
        Do("wait 1");   // off the BEGINCALCULATE trigger, which would end the countdown on the way down
        Do("key escape");
        Assert.True(Sys.CurrentState == GameState.Pause && Sys.GamePauseUI.activeSelf);
        Assert.Contains("none playing", Program.Show());
        Vector3 at = Runner.position;
        Do("wait 2");
        // While paused, the runner moves less than 0.1 in two seconds.
        Assert.True(Vector3.Distance(at, Runner.position) < 0.1f);

        Do("tap SystemControl ReturnGame");
        // Returning counts down about 3 seconds before Normal, and the runner then moves on by
        // more than 3.
        Assert.True(Took(() => Normal, 2.9f, 3.5f));
        Do("wait 0.5");
        Assert.True(Vector3.Distance(at, Runner.position) > 3);
    }

    static void Reach2000m()
    {
        // Puts the distance one meter short of AppConfigs.ActivateGameDistance, so running on
        // crosses it within a second.
        MapUpdate.Instance.MeterCurrentRun = AppConfigs.ActivateGameDistance - 1;
        Assert.True(RunUntil(() => Sys.ActiveGameForm.activeSelf && Sys.CurrentState == GameState.ActivateGame, 1));
    }

    [Fact]
    public void ActivationFormAt2000mStaysUnpaidCancelEndsTheRunAndAPaidCodeActivates()
    {
        StartRun();
        Reach2000m();
        Do("tap SystemControl DoActiveGame");
        Do("wait 1");
        // Asking to activate without a payment callback leaves the form up and the game not
        // activated.
        Assert.True(Sys.ActiveGameForm.activeSelf && !DataManager.IsActived);
        Do("tap SystemControl CancelGameActiveForm");
        // Cancelling the form ends the run on the fail screen.
        Assert.True(Sys.GameFailUI.activeSelf && !Sys.ActiveGameForm.activeSelf);

        Do("tap SystemControl LoadNewGame");
        Assert.True(RunUntil(() => Normal, 10));
        Reach2000m();
        int gold = DataManager.TotalGoldCount;
        // A paid callback activates the game, closes the form, resumes the run and gives 4 drugs
        // and Money_ActiveGameBonus gold.
        Sys.AndroidPlugin.billingPointCB(AndroidPlugins.ActiveGameID + "2");
        Assert.True(DataManager.IsActived && Normal && !Sys.ActiveGameForm.activeSelf);
        Assert.Equal(new[] { 4, gold + AppConfigs.Money_ActiveGameBonus }, new[] { DataManager.DrugCount, DataManager.TotalGoldCount });
    }

    [Fact]
    public void ForeCountersDrawTheDistanceAndGoldDigits()
    {
        StartRun();
        Do("wait 3");
        // The fore line shows distance and gold with two spaces between them, matching the current
        // counters.
        Assert.Contains(string.Format("fore: distance {0}  gold {1}", Stats.CurrentMeter, Stats.CurrentGoldCount), Program.Show());
    }
}
