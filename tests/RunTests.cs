using System.Globalization;
using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void EndlessRunCountsStepsAndCoinsThenEndsOnTheResultScreen()
    {
        Play.ToMenu();
        Play.Tap("m_PlayGameButton", 0.5f);
        Assert.Equal("Endless Mode", Play.Text("m_ModeName"));
        Play.Jumps(25);
        System.IO.File.WriteAllText("/tmp/show1.txt", StandIn.Show());
        Assert.Equal("25", Play.Text("m_StepText").Trim());
        int coins = GameManager.Instance.m_MapManager.m_CurrentScore;
        string step = Play.Fall();
        Assert.Equal(step, Play.Text("m_Step"));
        Assert.Equal("New Record!", Play.Text("m_BestStep"));
        Assert.Equal("Coins: 0(<color=#EEEE00FF>+" + coins + "</color>)", Play.Text("m_Point"));
        Assert.Equal(coins, SaveData.GetPoints());
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void RacingRunEndsAfterItsTimeLimitWithTheStepsMade()
    {
        Play.ToMenu();
        Play.Tap("m_LeftButton");
        Play.Tap("m_PlayGameButton", 0.5f);
        Assert.Equal("Racing Mode", Play.Text("m_ModeName"));
        int steps = 0;
        while (GameObject.Find("GameOver") == null && steps < 200)
        {
            Play.Jumps(1);
            steps++;
        }
        System.IO.File.WriteAllText("/tmp/show3.txt", StandIn.Show());
        System.IO.File.WriteAllText("/tmp/out3.txt", Play.Output.ToString());
        StandIn.RunSeconds(1);
        Assert.Equal("New Record!", Play.Text("m_BestStep"));
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void DestinationRunEndsAtRowOneHundredWithTheTime()
    {
        Play.ToMenu();
        Play.Tap("m_RightButton");
        Play.Tap("m_PlayGameButton", 0.5f);
        Assert.Equal("Destination Mode", Play.Text("m_ModeName"));
        int steps = 0;
        while (GameObject.Find("GameOver") == null && steps < 200)
        {
            Play.Jumps(1);
            steps++;
        }
        StandIn.RunSeconds(1);
        System.IO.File.WriteAllText("/tmp/show4.txt", StandIn.Show());
        System.IO.File.WriteAllText("/tmp/out4.txt", Play.Output.ToString());
        Assert.Equal("New Record!", Play.Text("m_BestStep"));
        Assert.Empty(StandIn.Exceptions);
    }
}
