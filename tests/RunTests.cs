// The run, played through the scenes as the host builds them and the stand-in's frame loop.
using System;
using Host;
using UnityEngine;
using Xunit;

public class RunTests : EngineTest
{
    static void StartRun()
    {
        Program.Start(true);
        Do("tap SystemControl DoStartGame");
        Assert.True(RunUntil(() => Sys.CurrentState == GameState.Normal, 10));
    }

    /// <summary>
    /// Assumes one side is open: left when a next-left road exists, otherwise right.
    /// </summary>
    static string OpenWay()
    {
        return MapUpdate.Instance.go_NexeLeftRoad != null ? "left" : "right";
    }

    [Fact]
    public void LaunchReachesTheMainMenuWithItsMusic()
    {
        Program.Start(false);

        Assert.Equal(GameState.Menu, Sys.CurrentState);
        Assert.True(Sys.MainUI.activeInHierarchy);
        // A first launch goes to the menu with a beginner profile and menu music unmuted.
        Assert.True(DataManager.IsBeginner);
        Assert.Contains("menu playing, not muted", Program.Show());
    }

    [Fact]
    public void StartedRunBuildsTheRoadAndCountsDistance()
    {
        Program.Start(true);
        Do("tap SystemControl DoStartGame");
        // Right after the tap the run is only preparing, with the red warning shown; five seconds
        // later it is Normal and distance is counted.
        Assert.Equal(GameState.PrepareRun, Sys.CurrentState);
        Assert.True(Sys.RedWarnning.activeSelf);

        Do("wait 5");

        Assert.Equal(GameState.Normal, Sys.CurrentState);
        Assert.True(MapUpdate.Instance.GetCurrentMetersRun() > 10);
        Assert.True(Sys.Statics3dIns.CurrentScore > 0 || Sys.Statics3dIns.CurrentMeter > 10);
        Straight road = MapUpdate.Instance.go_CurrentRoad.GetComponent<Straight>();
        Assert.NotEmpty(road.ChildrensComponent);
        Assert.NotNull(MapUpdate.Instance.go_NextTurn);
    }

    [Fact]
    public void SwipeUpJumpsAndLandsAndSwipeDownSlides()
    {
        StartRun();
        // The starting height is kept to tell a jump from a landing.
        float floor = Runner.position.y;

        PlayerControl control = Runner.GetComponent<PlayerControl>();
        Do("swipe up");
        Assert.True(RunUntil(() => Runner.position.y > floor + 0.5f, 1));
        // The jump is counted both in DataManager and in the saved achievement pref.
        Assert.Equal(1, DataManager.SaveJumpCount);
        Assert.Equal(1, PlayerPrefs.GetInt("Key_SaveJumpCount_Ach"));

        // A swipe up in the air does not jump again there: it waits for the landing.
        Do("swipe up");
        Assert.Equal(1, DataManager.SaveJumpCount);
        // The queued jump is counted within 3 seconds, once the runner has landed.
        Assert.True(RunUntil(() => DataManager.SaveJumpCount == 2, 3));
        // Landing means the run animation is back and the height is within 0.01 of the start.
        Assert.True(RunUntil(() => control.GetCurrentAnimName() == "run" && Math.Abs(Runner.position.y - floor) < 0.01f, 3));

        float height = Runner.GetComponent<CharacterController>().height;
        // Sliding switches to the tang animation, shortens the character controller and counts one
        // roll.
        Do("swipe down");
        Assert.Equal("tang", control.GetCurrentAnimName());
        Assert.True(Runner.GetComponent<CharacterController>().height < height);
        Assert.Equal(1, DataManager.SaveRollCount);
    }

    [Fact]
    public void SwipeAtAJunctionTurnsAndRunningOnDrops()
    {
        StartRun();
        // enableDirection is waited on as the sign that the runner is at a junction.
        Assert.True(RunUntil(() => RunnerPlayer.enableDirection, 30));
        Do("swipe " + OpenWay());
        Do("wait 1");
        Assert.Contains(Mathf.RoundToInt(Runner.eulerAngles.y), new[] { 90, 270 });
        // After the turn, the passed roads are all released within 5 seconds.
        Assert.True(RunUntil(() => MapUpdate.Instance.go_ExpiredRoads.Count == 0, 5));

        Assert.True(RunUntil(() => RunnerPlayer.enableDirection, 30));
        // At the next junction no swipe is made, and the run must reach the revive question within
        // 10 seconds.
        Assert.True(RunUntil(() => Sys.CurrentState == GameState.QueryRevive, 10));
    }

    [Fact]
    public void SwipeAtATwoWayJunctionTurnsThatWay()
    {
        StartRun();
        foreach ((string swipe, int turn) in new[] { ("right", 90), ("left", 270) })
        {
            // Waits up to 200 seconds for a junction with roads open on both sides.
            Assert.True(Play(() => RunnerPlayer.enableDirection && MapUpdate.Instance.go_NexeLeftRoad != null && MapUpdate.Instance.go_NextRightRoad != null, 200));
            int heading = Mathf.RoundToInt(Runner.eulerAngles.y);
            Do("swipe " + swipe);
            Do("wait 1");
            // Right adds 90 and left adds 270 modulo 360: a heading of 90 followed by a left turn
            // gives 360, which is 0.
            Assert.Equal((heading + turn) % 360, Mathf.RoundToInt(Runner.eulerAngles.y));
        }
    }

    [Fact]
    public void TurningOnChangesTheScenery()
    {
        StartRun();
        MapUpdate.Instance.ScenceChangeCount = 0;
        Assert.Equal(ScenceType.ShiQiao, MapUpdate.Instance.CurrentScenceType);
        // The next scenery is drawn at random at each junction: 8 draws all giving ShiQiao again
        // would take a 1 in 6561 chance.
        for (int turns = 0; turns < 8 && MapUpdate.Instance.CurrentScenceType == ScenceType.ShiQiao; turns++)
        {
            Assert.True(RunUntil(() => RunnerPlayer.enableDirection, 30));
            Do("swipe " + OpenWay());
            Do("wait 1");
        }
        Assert.NotEqual(ScenceType.ShiQiao, MapUpdate.Instance.CurrentScenceType);
    }

    [Fact]
    public void SwipeAwayFromAJunctionDoesNotTurn()
    {
        StartRun();
        Do("swipe left");
        Do("swipe right");
        Do("wait 0.5");

        // Swipes away from any junction leave the heading at 0, compared to zero decimal places.
        Assert.Equal(0, Runner.eulerAngles.y, 0);
    }

    [Fact]
    public void TiltSteersWithinTheBand()
    {
        StartRun();
        Do("tilt 0.5");
        Do("wait 0.1");
        // Tilting to 0.5 moves the runner right of 0.3 within a tenth of a second.
        Assert.True(Runner.position.x > 0.3f);

        Do("wait 0.5");
        float edge = Runner.position.x;
        Do("wait 0.3");
        // After the next half second x holds still to two decimals, and that edge is below 2.
        Assert.Equal(edge, Runner.position.x, 2);
        Assert.True(edge < 2);

        Do("tilt -0.5");
        Do("wait 0.5");
        // A negative tilt moves the runner to the left side in the same way.
        Assert.True(Runner.position.x < -0.3f);
    }
}
