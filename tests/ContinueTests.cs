/*
 * Tests for what follows a fall in a run. Each one starts from the menu with a set coin balance,
 * taps play, makes 33 jumps and falls. The tests then check three paths: paying coins to continue,
 * watching an ad to continue, and leaving the prompt until it moves on to the result.
 */
using UnityEngine;
using Xunit;

public class ContinueTests
{
    /// <summary>
    /// The helper returns the step text that Play.Fall gives. The coin balance set here decides
    /// whether the coin button can be pressed.
    /// </summary>
    private static string FallAfterStep31(int coins)
    {
        Play.ToMenu();
        SaveData.SetPoints(coins);
        Play.Tap("m_PlayGameButton", 0.5f);
        Play.Jumps(33);
        return Play.Fall();
    }

    [Fact]
    public void PayingCoinsContinuesTheRunOnce()
    {
        string step = FallAfterStep31(100);
        // The price is looked up for one less than the shown step. For example, a step of "32" is
        // priced at NeedPointToGoOn(31).
        int price = GameConfigData.NeedPointToGoOn(int.Parse(step) - 1);
        Assert.Equal(price + " coins to continue", Play.Text("m_NeedPoints"));
        Assert.True(Play.Find<UnityEngine.UI.Button>("m_UsePointsForGon").interactable);
        Play.Tap("m_UsePointsForGon", 0.5f);
        Assert.Equal(100 - price, SaveData.GetPoints());
        Assert.Null(GameObject.Find("GoOnGameJudge"));
        Play.Jumps(5);
        System.IO.File.WriteAllText("/tmp/c1.txt", StandIn.Show());
        Assert.Equal((int.Parse(step) + 5).ToString(), Play.Text("m_StepText").Trim());
        string last = Play.Fall();
        Assert.Null(GameObject.Find("GoOnGameJudge"));
        Assert.Equal(last, Play.Text("m_Step"));
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void WatchingAnAdContinuesTheRun()
    {
        FallAfterStep31(0);
        Assert.False(Play.Find<UnityEngine.UI.Button>("m_UsePointsForGon").interactable);
        Play.Tap("m_WachAdForGon", 0.5f);
        Assert.Contains("Ad played", Play.Output.ToString());
        Assert.Null(GameObject.Find("GoOnGameJudge"));
        // Right after the ad, the game is in Begin, and only the jumps that follow move it to
        // Play.
        Assert.Equal(GameState.Begin, GameManager.Instance.gameState);
        Play.Jumps(3);
        Assert.Equal(GameState.Play, GameManager.Instance.gameState);
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void LeftAloneThePromptGoesOnToTheResultWithTheStepMade()
    {
        string step = FallAfterStep31(0);
        float fill = Play.Find<UnityEngine.UI.Image>("m_ReturnMask").fillAmount;
        // The mask's fill is expected to be strictly between empty and full right after the fall.
        Assert.InRange(fill, 0.01f, 0.99f);
        // Four seconds without a tap let the prompt close by itself, and the step it showed then
        // counts as the final and best step.
        StandIn.RunSeconds(4);
        Assert.Null(GameObject.Find("GoOnGameJudge"));
        Assert.Equal(step, Play.Text("m_Step"));
        Assert.Equal(int.Parse(step), SaveData.GetBestStep());
        Assert.Empty(StandIn.Exceptions);
    }
}
