// Challenge mode against the server stand-in (stubs/ChallengeServer), which each test starts on one
// free port; the game reaches it as a proxy for api.example (http_proxy, read at the first WWW).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays challenge mode against a separate server process, which the constructor starts for each
/// test and Dispose kills. The static constructor points http_proxy at that server's port, so the
/// game's requests reach it. The Direct client skips the proxy and posts straight to the server to
/// seed players and read records. Helpers register profiles, open the challenge screen and read
/// labels by object name. The tests check what registering, ranking, winning, losing, failed
/// uploads, daily attempts, rewards and the lottery do to the screens, the saved data and the
/// server.
/// </summary>
public class ChallengeTests : EngineTest, IDisposable
{
    /// <summary>
    /// The port is chosen once for the whole run, so the proxy variable set once stays right for
    /// each test's new server.
    /// </summary>
    static readonly int Port = FreePort();
    static readonly HttpClient Direct = new HttpClient(new HttpClientHandler { UseProxy = false });
    Process server;

    static ChallengeTests()
    {
        // HttpClient reads the proxy variables once, so they must be set before the game's first
        // request; clearing no_proxy keeps every host going through the proxy.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
        Environment.SetEnvironmentVariable("no_proxy", null);
        Environment.SetEnvironmentVariable("NO_PROXY", null);
    }
    public ChallengeTests() { StartServer(); }
    /// <summary>
    /// The server is stopped before the base Dispose resets the engine and deletes the prefs
    /// folder.
    /// </summary>
    void IDisposable.Dispose() { StopServer(); Dispose(); }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Port 0 lets the system pick a free loopback port, and stopping the listener releases it
        // for the server to bind.
        try { return ((IPEndPoint)listener.LocalEndpoint).Port; } finally { listener.Stop(); }
    }

    void StartServer()
    {
        // With the trailing separator trimmed, DirectoryInfo names the TFM folder itself. For
        // tests/bin/CONFIG/TFM, four parents up is the folder that holds tests, and the server's
        // dll is looked up under the same CONFIG and TFM.
        var tfm = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));    // tests/bin/CONFIG/TFM
        string dll = Path.Combine(tfm.Parent.Parent.Parent.Parent.FullName, "stubs/ChallengeServer/bin", tfm.Parent.Name, tfm.Name, "ChallengeServer.dll");
        server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{Port}") { RedirectStandardOutput = true });
        // Reading the first line blocks until the server prints it, so no test posts before the
        // server is listening.
        Assert.StartsWith("ChallengeServer listening", server.StandardOutput.ReadLine());
    }
    /// <summary>
    /// WaitForExit lets the port be reused by a restart in the same test. The HasExited check lets
    /// Dispose call this again after a test has already stopped the server.
    /// </summary>
    void StopServer() { if (!server.HasExited) server.Kill(); server.WaitForExit(); }

    static JsonElement Post(string name, params string[] form)
    {
        // The form is given as alternating name and value, so ("id", "7", "count", "10") becomes
        // {id=7, count=10}; a lone trailing name is dropped, and a repeated name makes
        // ToDictionary throw.
        var fields = new FormUrlEncodedContent(Enumerable.Range(0, form.Length / 2).ToDictionary(i => form[2 * i], i => form[2 * i + 1]));
        return JsonDocument.Parse(Direct.PostAsync($"http://127.0.0.1:{Port}/GameService/{name}", fields).Result.Content.ReadAsStringAsync().Result).RootElement;
    }

    /// <summary>Another phone's player and its best score; its id.</summary>
    static string Player(string name, int score)
    {
        // The server's answer supplies the id, which the score post then uses.
        string id = Post("PlayersArchive", "imei", "other", "nickname", name).GetProperty("id").GetString();
        Post("ChallengeFraction", "id", id, "fraction", score.ToString());
        return id;
    }

    /// <summary>A profile registered as `name` with that score, as a later launch finds it.</summary>
    static void Registered(string name, int score = 0)
    {
        DataManager.GetInstance().InitData();
        // Clearing both flags makes the launch treat the profile as already registered, whereas a
        // fresh profile's challenge screen opens InputFrame.
        DataManager.IsFirstLaunch = DataManager.IsFirstChallenge = false;
        DataManager.UserID = Player(name, score);
        DataManager.UserName = name;
    }

    static bool Open(string name) { return Program.Find(name).activeInHierarchy; }
    /// <summary>
    /// Passing true includes inactive children, and only the first label found is read.
    /// </summary>
    static string Text(string name) { return Program.Find(name).GetComponentsInChildren<UILabel>(true)[0].text; }

    static string Rows()    // rank, name, score, challenge button shown
    {
        // The rows are numbered from 1 to the container's child count, and a row reads like "1 老王
        // 500米 True".
        return string.Join("|", Enumerable.Range(1, Program.Find("PlayersContainer").transform.childCount)
            .Select(r => $"{Text("Ranking#" + r)} {Text("PlayerName#" + r)} {Text("Score#" + r)} {Open("ChallengeBtn#" + r)}"));
    }

    static void Challenge(int row)
    {
        Do("tap SystemControl ShowChallengeUI");
        Do("wait 0.2");
        // Row 0 only opens the screen; a positive row taps that row's challenge button, after the
        // 0.2 s wait that lets the ranking arrive.
        if (row > 0) Do($"tap ChallengeBtn#{row} ChallengeGame PlayerName#{row}");
    }

    static void Register(string name)
    {
        Do("type NameInput " + name);
        Do("tap ChallengeUI CheckNameAvailable NameInput");
        Do("wait 0.2");
    }

    [Fact]
    public void RegisteringSavesTheServersIdAndShowsTheSuccessFrame()
    {
        Player("老王", 500);
        Program.Start(true);
        Challenge(0);
        Assert.True(Open("InputFrame"));

        Register("小明");
        Assert.True(Open("CreateIdSuccesslFrame"));
        // The player seeded first took the server's first id, so the new profile is saved with 2.
        Assert.Equal("2", DataManager.UserID);
        Assert.False(DataManager.IsFirstChallenge);
    }

    [Fact]
    public void ATakenOrEmptyNicknameOrNoServerRegistersNothing()
    {
        Player("老王", 500);
        Program.Start(true);
        Challenge(0);
        Register("老王");
        Assert.Equal("已存在的昵称", Text("MsgTipFrame"));
        Do("tap PostFrame CloseMsgTipFrame");

        // An empty name sends no request and shows no tip, and postState stays Empty.
        Register("");
        Assert.False(Open("MsgTipFrame"));
        Assert.Equal(RankManager.PostState.Empty, RankManager.Instance.postState);

        // With the server gone the request fails, the network error shows, and neither the id nor
        // the first-challenge flag changes.
        StopServer();
        Register("小明");
        Assert.True(Open("MsgTipFrame"));
        Assert.Equal("连接网络失败", Text("MsgTipFrame"));
        Assert.Null(DataManager.UserID);
        Assert.True(DataManager.IsFirstChallenge);
    }

    [Fact]
    public void TheRankingListsThePlayersWithChallengeButtonsOnThoseAbove()
    {
        Player("老王", 500);
        Player("阿强", 30);
        Registered("小明");
        Program.Start(true);
        Challenge(0);

        Assert.Equal("3", Text("myOrder"));
        // The rows are sorted by score, and only the rows above the player's own carry a challenge
        // button.
        Assert.Equal("1 老王 500米 True|2 阿强 30米 True|3 小明 0米 False", Rows());

        // The list is fetched again each time the screen opens, so a player added meanwhile
        // appears at the top.
        Player("大刘", 600);
        Do("tap SystemControl CloseChallengeUI");
        Challenge(0);
        Assert.Equal("1 大刘 600米 True|2 老王 500米 True|3 阿强 30米 True|4 小明 0米 False", Rows());
    }

    [Fact]
    public void PassingTheTargetUploadsTheScoreAndFailingShowsTheFailScreen()
    {
        Player("老王", 500);
        Player("阿强", 20);
        Registered("小明");
        Program.Start(true);
        Challenge(2);
        // Starting the challenge uses one of the day's attempts, so 5 drops to 4.
        Assert.Equal(4, DataManager.ChallengeTimes);
        Assert.True(RunUntil(() => Sys.ChallengeGameOverUI.activeSelf, 20));
        Assert.True(Open("gameSuccess"));
        Do("wait 0.2");
        Do("tap ChallengeGameOverUI CloseChallengeGameSuccess");
        Do("wait 0.2");
        // The run ends as soon as it passes the target's 20 m, so 21 m is uploaded. That places
        // the player second, and the row now below has no button.
        Assert.Equal("1 老王 500米 True|2 小明 21米 False|3 阿强 20米 False", Rows());
        Assert.Equal(1, DataManager.ChallengePiece);

        // Challenging the 500 m leader without any steering loses, and the server keeps the best
        // score of 21.
        Challenge(1);
        Assert.True(RunUntil(() => Sys.ChallengeGameOverUI.activeSelf, 60));
        Assert.True(Open("gameFail"));
        Assert.Equal(21, Post("ChallengeTop", "id", DataManager.UserID, "count", "10").GetProperty("fraction").GetInt32());
    }

    [Fact]
    public void AWonChallengeShowsTheTaskTipWhichThenHides()
    {
        Player("阿强", 20);
        Registered("小明");
        Program.Start(true);
        Challenge(1);
        GameObject tip = Program.Find("TaskFinishTips");    // task 4 of a new profile's day: win a challenge
        Assert.True(RunUntil(() => tip.activeInHierarchy, 20));
        Assert.Equal(Program.Find("Task4").GetComponent<TaskMsgBase>().TaskName, tip.GetComponentInChildren<UILabel>().text);
        // The tip hides itself within 2 game seconds.
        Assert.True(RunUntil(() => !tip.activeSelf, 2));
    }

    [Fact]
    public void AFailedUploadShowsTheErrorAndTheReuploadButton()
    {
        Player("阿强", 20);
        Registered("小明");
        Program.Start(true);
        Challenge(1);
        // The server stops while the run is under way, so the upload at the end fails.
        StopServer();
        Assert.True(RunUntil(() => Sys.ChallengeGameOverUI.activeSelf, 20));
        Do("wait 0.2");
        Assert.Equal("连接网络失败", Text("MsgTipFrame"));

        StartServer();    // a new server, which has lost the player
        Do("tap PostFrame CloseMsgTipFrame");
        // The re-upload reaches the new server, which does not know the id, so the server-error
        // message shows instead of the network one.
        Do("tap ReUploadBtn UploadFraction");
        Do("wait 0.2");
        Assert.Equal("服务器出错,请稍后重试", Text("MsgTipFrame"));
        Do("tap ChallengeGameOverUI CloseChallengeGameSuccess");
        Assert.True(Sys.MainUI.activeSelf);
        Assert.False(Sys.ChallengeUI.activeSelf);

        Do("tap SystemControl DoStartGame");    // a normal game after it ends as one
        Assert.True(RunUntil(() => Sys.CurrentState == GameState.Normal, 10));
        // This ends as an ordinary game, not through the challenge game-over screen.
        Do("tap SystemControl GameFail");
        Assert.Equal(GameState.GameFail, Sys.CurrentState);
    }

    [Fact]
    public void AttemptsAreFiveADayAndBuyingMoreAnswersUnpaid()
    {
        Player("阿强", 20);
        Registered("小明");
        DataManager.ChallengeTimes = 0;
        DataManager.IsUpdateChallengeTimes = false;
        // Today's save date with the update flag off keeps the launch from refilling the attempts.
        DataManager.SaveDate = DateTime.Now.Day.ToString();
        Program.Start(true);
        Challenge(1);
        Assert.True(Open("BuyChallengeTimes"));
        Assert.Equal(GameState.Menu, Sys.CurrentState);
        Do("tap SystemControl BuyChallengeTimes");
        Do("wait 0.5");
        // The purchase never completes, so the count stays 0.
        Assert.Equal(0, DataManager.ChallengeTimes);

        EngineHost.Reset();
        // Day 31 gives 4, day 28 gives 1 and day 27 gives 28, so the result is never today and is
        // always a day that every month has.
        DataManager.SaveDate = (DateTime.Now.Day % 28 + 1).ToString();    // the last launch was another day
        int hour = DateTime.Now.Hour;
        Program.Start(true);
        // A new day's five attempts are granted only from 4 o'clock; before that the count stays
        // at 0.
        Assert.Equal(hour >= 4 ? 5 : 0, DataManager.ChallengeTimes);
    }

    [Fact]
    public void AWaitingRewardIsClaimedOnceForTheServersGoldAndDrugs()
    {
        Player("阿强", 20);
        Registered("小明", 40);
        Program.Start(true);
        int gold = DataManager.TotalGoldCount, drugs = DataManager.DrugCount;
        Challenge(0);
        Do("tap ChallengeUI ShowRewardFrame");
        Do("tap rewardBtn ChallengeGetReward");
        Do("wait 1");

        // The reward amounts are whatever the server sent, read back from RankManager.
        RankManager.RewardItem reward = RankManager.Instance.playerRewardItem;
        Assert.True(reward.money > 0 && reward.drug > 0);
        Assert.Equal(gold + reward.money, DataManager.TotalGoldCount);
        Assert.Equal(drugs + reward.drug, DataManager.DrugCount);
        Assert.Equal($"获得金币x{reward.money}\n\n获得灵芝x{reward.drug}", Text("MsgTipFrame"));
        // After the claim the button can no longer be tapped, so the host rejects a second claim.
        Assert.Throws<ArgumentException>(() => Do("tap rewardBtn ChallengeGetReward"));
    }

    [Fact]
    public void TheLotteryTakesFivePiecesAndSpinsToTheServersPrize()
    {
        Registered("小明");
        Program.Start(true);
        DataManager.ChallengePiece = 4;
        Challenge(0);
        Do("tap ChallengeUI ShowRewardFrame");
        Do("wait 0.1");
        // With 4 pieces the lottery button cannot be tapped, and only the tip saying pieces are
        // missing can be shown.
        Assert.Throws<ArgumentException>(() => Do("tap lotteryBtn ShowLottery"));
        Do("tap unLotteryBtn ChallengeUnlotteryTip");
        Assert.True(Open("lotteryLabel"));

        DataManager.ChallengePiece = 5;
        Do("wait 0.1");
        int gold = DataManager.TotalGoldCount, drugs = DataManager.DrugCount;
        Do("tap lotteryBtn ShowLottery");
        Do("tap GoLotteryBtn ChallengeGetLottery");
        // Six seconds let the wheel finish spinning before the prize is read.
        Do("wait 6");

        int prize = RankManager.Instance.lotteryRewardType;
        Assert.InRange(prize, 1, 6);
        Assert.Equal(0, DataManager.ChallengePiece);
        // Prize 5 adds 5000 gold and prize 6 adds 2 drugs. Prizes 1 to 4 add nothing, and their
        // tip ends with a redeem code equal to the user id.
        Assert.Equal(gold + (prize == 5 ? 5000 : 0), DataManager.TotalGoldCount);
        Assert.Equal(drugs + (prize == 6 ? 2 : 0), DataManager.DrugCount);
        Assert.True(Open("prizeTip"));
        Assert.Equal(prize <= 4, Text("prizeTip").EndsWith("兑奖码：" + DataManager.UserID));
    }
}
