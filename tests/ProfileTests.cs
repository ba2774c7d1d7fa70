/*
 * Adds a LoadingGameScence to set up a first-launch profile and checks its starting values, then
 * resets the host, reloads saved prefs and loads again, expecting the changed drug count to be
 * kept and the login count to reach 2.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : EngineTest
{
    [Fact]
    public void FirstLaunchSetsUpTheProfileAndLaterLaunchesKeepIt()
    {
        new GameObject("Loading").AddComponent<LoadingGameScence>();

        Assert.Equal(1, DataManager.DrugCount);
        Assert.Equal(5, DataManager.ChallengeTimes);
        Assert.True(DataManager.IsBeginner);
        Assert.Equal(1, DataManager.LoginTimes);

        DataManager.DrugCount = 3;
        EngineHost.Reset();
        EngineHost.ReloadPrefs();
        new GameObject("Loading").AddComponent<LoadingGameScence>();

        Assert.Equal(3, DataManager.DrugCount);
        Assert.Equal(5, DataManager.ChallengeTimes);
        Assert.True(DataManager.IsBeginner);
        Assert.Equal(2, DataManager.LoginTimes);
    }
}
