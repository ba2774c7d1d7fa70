// The Android bridge, quit, sharing and QQ, and the 3D menu buttons.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the game's calls into the Android activity by recording every line the host logs and
/// picking the ones that start with "[activity] name(". Each test launches the program and then
/// drives it with typed host commands or raw touches. It then checks the activity calls, the saved
/// data and the game state that result.
/// </summary>
public class BridgeTests : EngineTest
{
    readonly List<string> Log = new List<string>();

    public BridgeTests()
    {
        EngineHost.OnLog += Log.Add;
    }

    List<string> Activity(string method)
    {
        // The "(" after the method name makes the match exact, so asking for "Operator" does not
        // also pick up a longer name that starts with "Operator".
        return Log.Where(l => l.StartsWith("[activity] " + method + "(")).ToList();
    }

    static void Touch(TouchPhase phase, float x, float y)
    {
        // A single touch on finger 0 is set and then one frame runs, so the game sees that phase
        // in exactly one frame.
        EngineHost.SetTouches(new Touch() { fingerId = 0, phase = phase, position = new Vector2(x, y) });
        EngineHost.Frame();
    }

    [Fact]
    public void AnalyticsReachTheActivityAndBillingAnswersUnpaid()
    {
        Program.Start(true);
        Do("tap SystemControl DoStartGame");

        Assert.Contains(Activity("Operator"), l => l.Contains("\"kootga\", \"onbegin\", \"{\"missionId\":\"StartGameFromNormal\"}\""));
        Assert.Equal("860000000000001", PrineRix.Intance().GetIMEI());

        Sys.BuyGold();
        // The billing request needs a frame to reach the activity, which never reports a payment,
        // so the gold and pay totals stay at 0.
        Do("wait 1");
        Assert.Single(Activity("billingPointUp"));
        Assert.Contains(Activity("Operator"), l => l.Contains("onchargerequest"));
        Assert.Equal(0, DataManager.TotalGoldCount);
        Assert.Equal(0, DataManager.TotalPayMoneyCount);
    }

    [Fact]
    public void TypedTapsCannotPassAPurchaseOrTheActivation()
    {
        Program.Start(true);
        int times = DataManager.ChallengeTimes;

        // Each of these names a success callback, and the host refuses the tap with
        // ArgumentException, so a typed command cannot grant goods or activation.
        foreach (string tap in new[] { "AndroidPlugins billingPointCB", "SystemControl ActiveGameSucess", "SystemControl BuyGoldSuccess",
            "SystemControl BuyDragSucess", "SystemControl BuyChallengeTimesSuccess" })
            Assert.Throws<System.ArgumentException>(() => Do("tap " + tap));
        Do("wait 0.1");

        Assert.Equal(0, DataManager.TotalGoldCount);
        Assert.Equal(1, DataManager.DrugCount);
        Assert.False(DataManager.IsActived);
        Assert.Equal(times, DataManager.ChallengeTimes);
    }

    [Fact]
    public void BackKeyAsksToQuitAndShareAndQQReachTheActivity()
    {
        Program.Start(true);

        Do("key escape");
        Assert.Single(Activity("queryQuitGame"));

        Do("tap SystemControl SendWeibo");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ScreenShotcut.png")));

        Do("tap SystemControl QQCenter");
        Do("tap SystemControl QQHighScore");
        // QQCenter passes 1 and QQHighScore passes 2, and the calls are logged in the order they
        // were tapped.
        Assert.Equal(new[] { "[activity] startQQWeb(1)", "[activity] startQQWeb(2)" }, Activity("startQQWeb"));
    }

    [Fact]
    public void TouchedMenuButtonsRunTheirActionsOnRelease()
    {
        Program.Start(true);

        // A press at (60, 60) does nothing on its own; the start button acts only when the same
        // finger is released there.
        Touch(TouchPhase.Began, 60, 60);
        Assert.Equal(GameState.Menu, Sys.CurrentState);
        Touch(TouchPhase.Ended, 60, 60);
        Assert.Equal(GameState.PrepareRun, Sys.CurrentState);
        Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), s => s.isPlaying && s.clip.name == "click");

        Do("wait 5");
        Assert.Equal(GameState.Normal, Sys.CurrentState);
        float distance = MapUpdate.Instance.GetCurrentMetersRun();
        // While running, a touch at the start button's place no longer starts anything, so the
        // state stays Normal and the distance keeps growing.
        Do("touch 60 60");
        Do("wait 1");
        Assert.Equal(GameState.Normal, Sys.CurrentState);
        Assert.True(MapUpdate.Instance.GetCurrentMetersRun() > distance);

        // The finger leaves the pause button before it lifts, so the release does not count as a
        // tap and the game keeps running.
        Touch(TouchPhase.Began, 740, 420);
        Touch(TouchPhase.Moved, 400, 240);
        Touch(TouchPhase.Ended, 400, 240);
        Assert.Equal(GameState.Normal, Sys.CurrentState);

        Do("touch 740 420");
        Assert.Equal(GameState.Pause, Sys.CurrentState);
        Do("touch 60 420");
        // Resuming is not instant, so frames run for up to 5 game seconds until the state is back
        // to Normal.
        Assert.True(RunUntil(() => Sys.CurrentState == GameState.Normal, 5));
    }
}
