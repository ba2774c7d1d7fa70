// A new player's first run: the tutorial's hints wait for the matching swipe.
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class TutorialTests : EngineTest
{
    /// <summary>
    /// Maps each hint object's name under the gesture object to the swipe direction the test
    /// performs for it.
    /// </summary>
    static readonly Dictionary<string, string> Swipes = new Dictionary<string, string>
    {
        { "TurnUp", "up" }, { "TurnDown", "down" }, { "TurnLeft", "left" }, { "TurnRight", "right" },
    };
    /// <summary>
    /// Pairs each swipe with its opposite, which serves as the wrong answer the tutorial must
    /// ignore.
    /// </summary>
    static readonly Dictionary<string, string> Wrong = new Dictionary<string, string>
    {
        { "up", "down" }, { "down", "up" }, { "left", "right" }, { "right", "left" },
    };

    /// <summary>
    /// Takes the first direct child of the gesture object whose name is a key in Swipes, or null
    /// when none is; a null then makes the Swipes lookup throw.
    /// </summary>
    static string Hint()
    {
        return RunnerPlayer.GestureObj.GetComponentsInChildren<Transform>().Where(t => t.parent == RunnerPlayer.GestureObj.transform)
            .Select(t => t.name).FirstOrDefault(n => Swipes.ContainsKey(n));
    }

    static void StartFirstRun()
    {
        Program.Start(false);
        Do("tap SystemControl DoStartGame");
    }

    [Fact]
    public void FirstRunWaitsForEachRightSwipeUntilTheTutorialEnds()
    {
        StartFirstRun();
        List<string> taught = new List<string>();
        // Keeps looping while, within the limit of 30, the game reaches Beginner or shows the end
        // tip, and stops once the end tip is active.
        while (RunUntil(() => Sys.CurrentState == GameState.Beginner || Sys.GameTip_NewGamerEnd.activeSelf, 30) && !Sys.GameTip_NewGamerEnd.activeSelf)
        {
            string swipe = Swipes[Hint()];
            // After the opposite swipe and half a second of waiting, the state must still be
            // Beginner.
            Do("swipe " + Wrong[swipe]);
            Do("wait 0.5");
            Assert.Equal(GameState.Beginner, Sys.CurrentState);

            // Only the matching swipe moves the state to Normal and shows the GameTip_DoGood
            // object.
            Do("swipe " + swipe);
            Assert.Equal(GameState.Normal, Sys.CurrentState);
            Assert.True(Sys.GameTip_DoGood.activeSelf);
            taught.Add(swipe);
        }

        Assert.True(Sys.GameTip_NewGamerEnd.activeSelf);
        // Distinct and OrderBy make repeats and order irrelevant, so each of the four directions
        // only needs to be taught at least once.
        Assert.Equal(new[] { "down", "left", "right", "up" }, taught.Distinct().OrderBy(s => s));
        Assert.False(DataManager.IsBeginner);
        // Checking the flag again after ReloadPrefs shows that its cleared value survives a
        // reload.
        EngineHost.ReloadPrefs();
        Assert.False(DataManager.IsBeginner);

        Do("tap SystemControl LoadNewGame");
        Assert.False(MapUpdate.Instance.BeginnerCtrl.gameObject.activeSelf);
        // A new game must neither activate the beginner controller nor reach Beginner within the
        // limit of 20.
        Assert.False(RunUntil(() => Sys.CurrentState == GameState.Beginner, 20));
    }

    [Fact]
    public void TiltingIntoABrokenEdgeInTheTutorialStartsANewGame()
    {
        StartFirstRun();
        Do("tilt -0.5");   // along the left edge, broken on the tilt road
        Assert.True(RunUntil(() => Sys.CurrentState == GameState.Normal, 10));
        // Answers each hint correctly until the state leaves Normal for something other than
        // Beginner.
        while (RunUntil(() => Sys.CurrentState != GameState.Normal, 30) && Sys.CurrentState == GameState.Beginner)
            Do("swipe " + Swipes[Hint()]);

        // The run ends in PrepareRun with the lost-HP label at 99 and no revive prompt, and the
        // player is still marked as a beginner.
        Assert.Equal(GameState.PrepareRun, Sys.CurrentState);
        Assert.Equal("99", Sys.LostHPAnim.GetComponentInChildren<UILabel>().text);
        Assert.False(Sys.QueryReviveUI.activeSelf);
        Assert.True(DataManager.IsBeginner);
    }
}
