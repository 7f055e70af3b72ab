using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
    [Fact]
    public void RunStartsFrozenOnTheObjective()
    {
        GamePlay();
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Cover 500 m Distance in given Time.", Text("ObjectiveText"));
        Run("tap OkButtonClicked", "wait 9");
        Assert.Equal("01:53", Text("TimeText"));
    }

    [Fact]
    public void TimeRunsOut()
    {
        GamePlay();
        Run("tap OkButtonClicked", "wait 124");
        Assert.True(On("RewardedAdScreen"));
    }
}
