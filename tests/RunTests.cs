/*
 * Plays whole runs of each mode by tapping along the tile path with Play.Jumps, then checks the
 * in-run texts and timer, the result screen, and the record saved at the end. JumpUntilTheResult
 * keeps jumping until the GameOver screen appears, capped at 200 jumps, then waits 1 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    private static void JumpUntilTheResult()
    {
        // The 200 cap ends the loop if no result ever comes, so the asserts after it fail instead
        // of hanging.
        for (int steps = 0; GameObject.Find("GameOver") == null && steps < 200; steps++)
        {
            Play.Jumps(1);
        }
        StandIn.RunSeconds(1);
    }

    [Fact]
    public void EndlessRunCountsStepsAndCoinsThenEndsOnTheResultScreen()
    {
        Play.ToMenu();
        Play.Tap("m_PlayGameButton", 0.5f);
        Assert.Equal("Endless Mode", Play.Text("m_ModeName"));
        // After 25 jumps the step text reads 25. Some coins must have been taken, since NextJump
        // prefers coin tiles when both sides stay open.
        Play.Jumps(25);
        Assert.Equal("25", Play.Text("m_StepText").Trim());
        int coins = GameManager.Instance.m_MapManager.m_CurrentScore;
        Assert.True(coins > 0);
        Assert.Equal(coins.ToString(), Play.Text("m_Score"));
        // The fall ends the run with the shown step as a new record, and the run's coins go
        // straight into a save that held 0.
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
        // Racing is one left tap from Endless.
        Play.Tap("m_LeftButton");
        Play.Tap("m_PlayGameButton", 0.5f);
        Assert.Equal("Racing Mode", Play.Text("m_ModeName"));
        // Each jump waits 0.2 s, so 50 jumps spend about 10 s, leaving the timer between 0.6 and
        // 0.7 full. Jumping on to the limit gives 148 to 152 steps, about 30 s at 0.2 s each.
        Play.Jumps(50);
        Assert.InRange(Play.Find<Image>("m_Timer").fillAmount, 0.6f, 0.7f);
        JumpUntilTheResult();
        Assert.Equal(SaveData.GetRacingStep().ToString(), Play.Text("m_Step"));
        Assert.InRange(SaveData.GetRacingStep(), 148, 152);
        Assert.Equal("New Record!", Play.Text("m_BestStep"));
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void DestinationRunEndsAtRowOneHundredWithTheTime()
    {
        Play.ToMenu();
        // Destination is one right tap from Endless. The run must stop on row
        // GameConfigData.EndPoint, and about 100 jumps at 0.2 s each give the 19 to 21 s range.
        Play.Tap("m_RightButton");
        Play.Tap("m_PlayGameButton", 0.5f);
        Assert.Equal("Destination Mode", Play.Text("m_ModeName"));
        Play.Jumps(49);
        Assert.Equal(0.51f, Play.Find<Image>("m_Timer").fillAmount, 2);
        Assert.Matches(@"^0\d\.\d\d''$", Play.Text("m_StepText"));
        JumpUntilTheResult();
        Assert.Equal(GameConfigData.EndPoint, GameManager.Instance.m_MapManager.currentRow);
        float time = SaveData.GetEndPointTime();
        Assert.InRange(time, 19f, 21f);
        Assert.Equal(string.Format("{0:00.##}''", time), Play.Text("m_Step"));
        Assert.Equal("New Record!", Play.Text("m_BestStep"));
        Assert.Empty(StandIn.Exceptions);
    }
}
