/*
 * Checks the game-over screen and the records it saves for each mode. Result skips play by sending
 * the GameOver message straight to UIManager with the win flag, steps, coins and time, then runs
 * one frame so the screen updates. Boards clears the captured console and prints the leaderboards,
 * so only those lines are compared. Endless keeps the highest step, racing keeps the highest step
 * of a won run, and destination keeps the lowest time of a won run.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
    private static void Result(GameType mode, bool win, int step, int coins, float time)
    {
        GameManager.Instance.gameType = mode;
        UIManager.Instance.SendMessage(UIMessage.GameOver, true, new object[] { win, step, coins, time });
        StandIn.RunFrame();
    }

    private static string Boards()
    {
        // Clearing the shared writer first means the returned text holds only the leaderboard
        // lines.
        Play.Output.GetStringBuilder().Clear();
        GameCenterHelper.S.OpenLeaderBoard();
        return Play.Output.ToString();
    }

    [Fact]
    public void AgainStartsANewRunAndBackReturnsToTheMenu()
    {
        Play.ToMenu();
        Play.Tap("m_PlayGameButton", 0.5f);
        Play.Jumps(3);
        Play.Fall();
        // Again restarts in the same mode without the menu; back later returns to the menu, which
        // still shows that mode.
        Play.Tap("m_AgainButton", 0.5f);
        Assert.Null(GameObject.Find("GameOver"));
        Assert.Equal("Endless Mode", Play.Text("m_ModeName"));
        Play.Jumps(2);
        Play.Fall();
        Play.Tap("m_BackButton");
        Assert.Null(GameObject.Find("GameOver"));
        Assert.Equal("Endless Mode", Play.Text("m_ModeText"));
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void TheResultScreenReportsBestsSharesRatesAndPaysForAnAd()
    {
        Play.ToMenu();
        // A won endless run of 12 steps posts 12 to the Endless board.
        Result(GameType.EndlessMode, true, 12, 3, 9f);
        Assert.Contains("  Endless: 12", Boards());
        Play.Tap("m_ShareButton");
        Assert.Contains("Share to Facebook: {\"imagePath\":", Play.Output.ToString());
        Assert.Contains("share result :", Play.Output.ToString());
        Play.Tap("m_RaiseButton");
        Assert.Contains("OpenURL: https://play.google.com/", Play.Output.ToString());
        // On a fresh save, the ad leaves 33 coins where the run earned 3, shows both numbers, and
        // removes its own button.
        Play.Tap("m_PlayAdGotPoints");
        Assert.Equal(33, SaveData.GetPoints());
        Assert.Null(GameObject.Find("m_PlayAdGotPoints"));
        Assert.Equal("Coins: 33(<color=#EEEE00FF>+3</color>)", Play.Text("m_Point"));
    }

    [Fact]
    public void EndlessKeepsTheHighestStep()
    {
        Play.ToMenu();
        Result(GameType.EndlessMode, true, 12, 0, 9f);
        Assert.Equal("New Record!", Play.Text("m_BestStep"));
        Result(GameType.EndlessMode, true, 8, 0, 9f);
        Assert.Equal("Best: 12", Play.Text("m_BestStep"));
        Assert.Equal("8", Play.Text("m_Step"));
        Assert.Equal(12, SaveData.GetBestStep());
    }

    [Fact]
    public void RacingKeepsTheHighestStepOfAWonRun()
    {
        Play.ToMenu();
        // Won runs of 40 then 30 keep 40. A lost run of 50 shows Defeat and an empty step, leaves
        // the record alone, and the LimitTime board still holds 40.
        Result(GameType.RacingMode, true, 40, 0, 30f);
        Result(GameType.RacingMode, true, 30, 0, 30f);
        Assert.Equal("Best: 40", Play.Text("m_BestStep"));
        Result(GameType.RacingMode, false, 50, 0, 30f);
        Assert.Equal("Defeat", Play.Text("m_BestStep"));
        Assert.Equal("", Play.Text("m_Step"));
        Assert.Equal(40, SaveData.GetRacingStep());
        Assert.Contains("  LimitTime: 40", Boards());
    }

    [Fact]
    public void DestinationKeepsTheLowestTimeOfAWonRun()
    {
        Play.ToMenu();
        // Times are shown in seconds with a '' suffix. A run of 42.5 followed by one of 50 keeps
        // 42.5, and a lost 45 s run shows Defeat and changes nothing.
        Result(GameType.DesitinationMode, true, 98, 0, 42.5f);
        Assert.Equal("New Record!", Play.Text("m_BestStep"));
        Assert.Equal("42.5''", Play.Text("m_Step"));
        Result(GameType.DesitinationMode, true, 98, 0, 50f);
        Assert.Equal("Best: 42.5''", Play.Text("m_BestStep"));
        Assert.Equal("50''", Play.Text("m_Step"));
        Result(GameType.DesitinationMode, false, 60, 0, 45f);
        Assert.Equal("Best: 42.5''", Play.Text("m_BestStep"));
        Assert.Equal("Defeat", Play.Text("m_Step"));
        // The board holds the best time times 100: 42.5 becomes 4250.
        Assert.Contains("  TerminalPoint: 4250", Boards());
    }

    [Fact]
    public void ALostDestinationRunsTimeIsNotReported()
    {
        Play.ToMenu();
        // The board text is captured before the lost run and compared after it, so nothing was
        // posted. With no earlier win, the best line reads No Record.
        string boards = Boards();
        Result(GameType.DesitinationMode, false, 10, 0, 5f);
        Assert.Equal("No Record", Play.Text("m_BestStep"));
        Assert.Equal("Defeat", Play.Text("m_Step"));
        Assert.Equal(boards, Boards());
    }
}
