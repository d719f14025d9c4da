/*
 * Drives the main menu and its side screens by tapping: mode cycling and the saved choice, the
 * role screen's scroll, unlock and play rules, leaderboards, remove-ads purchases, the Test
 * scene's sign-in, localized labels, saved coins and records, and sharing. Results are checked in
 * three places: UI texts and objects, SaveData values, and lines written to the captured console.
 * Some tests pass the saved folder from ToMenu back into a new start, which shows what persists on
 * the same data.
 */
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ModeButtonsCycleTheThreeModesAndThePlayedOneIsRememberedAtTheNextStart()
    {
        string saved = Play.ToMenu();
        // Right moves Endless to Destination to Racing. Two lefts return to Endless, and one more
        // left wraps to Racing, which is then played so the next start on the same data opens on
        // Racing.
        Play.Tap("m_RightButton");
        Assert.Equal("Destination Mode", Play.Text("m_ModeText"));
        Assert.True(AudioManager.instance.m_AudioSource["button"].isPlaying);
        Play.Tap("m_RightButton");
        Assert.Equal("Racing Mode", Play.Text("m_ModeText"));
        Play.Tap("m_LeftButton");
        Play.Tap("m_LeftButton");
        Assert.Equal("Endless Mode", Play.Text("m_ModeText"));
        Play.Tap("m_LeftButton");
        Play.Tap("m_PlayGameButton");
        Play.ToMenu(saved);
        Assert.Equal("Racing Mode", Play.Text("m_ModeText"));
    }

    [Fact]
    public void ARoleIsChosenByScrollingUnlockedWithCoinsAndPlayed()
    {
        Play.ToMenu();
        // With 20 coins, the default role shows no unlock button. Scrolling halfway selects role
        // 1, whose price text reads 20 and whose button is enabled, so buying it leaves 0.
        SaveData.SetPoints(20);
        Play.Tap("m_ChooseRoleButton");
        Assert.Equal("20", Play.Text("m_TotalPoint"));
        Assert.Null(GameObject.Find("m_UnlockButton"));
        Assert.True(StandIn.Scroll("m_ScrollView", 0.5f));
        StandIn.RunSeconds(0.5f);
        Assert.Equal(1, Play.Find<RoleChoose>("RoleChoose").m_CurrentRoleID);
        Assert.Equal("20", Play.Text("m_PointText"));
        Assert.True(Play.Find<Button>("m_UnlockButton").interactable);
        Play.Tap("m_UnlockButton");
        Assert.Equal(0, SaveData.GetPoints());
        Assert.True(SaveData.GetRoleIDUnlock(1));
        Assert.Null(GameObject.Find("m_UnlockButton"));
        // Playing after the unlock closes the role screen, spawns the girl role's clone and saves
        // role 1 as the chosen role.
        Play.Tap("m_PlayButton", 0.5f);
        Assert.Null(GameObject.Find("RoleChoose"));
        Assert.NotNull(GameObject.Find("RoleGirl(Clone)"));
        Assert.Equal(1, SaveData.GetRoleID());
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void ALockedRoleTooDearIsNeitherBoughtNorKeptByPlayOrBack()
    {
        Play.ToMenu();
        SaveData.SetPoints(30);
        Play.Tap("m_ChooseRoleButton");
        // Scrolling to the end selects a role that 30 coins cannot buy. Its button is disabled,
        // and neither play nor back spends coins, unlocks role 2 or moves the saved role from 0.
        StandIn.Scroll("m_ScrollView", 1f);
        StandIn.RunSeconds(0.5f);
        Assert.False(Play.Find<Button>("m_UnlockButton").interactable);
        Play.Tap("m_PlayButton");
        Assert.Equal(30, SaveData.GetPoints());
        Assert.False(SaveData.GetRoleIDUnlock(2));
        Assert.Equal(0, SaveData.GetRoleID());
        Play.Tap("m_BackButton");
        Assert.Equal(0, SaveData.GetRoleID());
        Assert.NotNull(GameObject.Find("ModeSelection"));
    }

    [Fact]
    public void TheLeaderboardButtonShowsTheBoards()
    {
        Play.ToMenu();
        Play.Tap("m_GameCenterBoardButton");
        Assert.Contains("Leaderboards:", Play.Output.ToString());
    }

    [Fact]
    public void ARemoveAdsPurchaseHidesTheBannerAndNoneIsMadeAtTheNextStart()
    {
        string saved = Play.ToMenu();
        ModeSelection menu = Play.Find<ModeSelection>("ModeSelection");
        // A cancelled purchase and a restore reporting false leave HasPurchased unset. Only the
        // completed purchase sets it and hides the banner.
        menu.OnPurchaseFailed(null, UnityEngine.Purchasing.PurchaseFailureReason.UserCancelled);
        menu.OnTransactionsRestored(false);
        Assert.False(PurchaseHelper.S.HasPurchased);
        menu.OnPurchaseCompleted(null);
        Assert.True(PurchaseHelper.S.HasPurchased);
        Assert.Contains("Banner hidden", Play.Output.ToString());
        // Play.Start installs a fresh console capture, so the last check sees only the second
        // start on the same data, where no banner loads.
        Play.ToMenu(saved);
        Assert.DoesNotContain("Banner loaded", Play.Output.ToString());
    }

    [Fact]
    public void TheTestScenesAdButtonSignsInToGameCenter()
    {
        Play.Start("Test");
        StandIn.RunSeconds(0.1f);
        // Sign-in has already shown up in the log and in GameCenterState after 0.1 s, even though
        // no object named ad can be tapped.
        Assert.False(StandIn.Tap("ad"));
        Assert.Contains("HandleAuthenticated: success = True", Play.Output.ToString());
        Assert.True(GameCenterHelper.S.GameCenterState);
    }

    /// <summary>
    /// A label with the key em. After only this component is added, GetComponent&lt;Text&gt; below
    /// finds a Text that the label has filled.
    /// </summary>
    private class Label : UILanText
    {
        public Label()
        {
            Key = "em";
        }
    }

    [Fact]
    public void LabelsShowTheTextOfTheSystemLanguage()
    {
        Play.ToMenu();
        GameObject label = new GameObject("label");
        label.AddComponent<Label>();
        StandIn.RunFrame();
        Assert.Equal("Endless Mode", label.GetComponent<Text>().text);
        // A key with no entry comes back as itself.
        Assert.Equal("gone", Zalvora.XlsxReader.TDLanguage.GetText("gone"));
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // Switching to zh-CN and calling SetCurLanguage makes lookups return Chinese. The
            // finally restores the culture and reloads the language, so later tests read English
            // again.
            CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
            Zalvora.XlsxReader.TDLanguage.SetCurLanguage();
            Assert.Equal("无尽模式", Zalvora.XlsxReader.TDLanguage.GetText("em"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            Zalvora.XlsxReader.TDLanguage.SetCurLanguage();
        }
    }

    [Fact]
    public void SavedCoinsAndRecordsAreKeptAcrossANewStart()
    {
        string saved = Play.ToMenu();
        Play.Tap("m_PlayGameButton", 0.5f);
        // Four jumps and a fall end a run, and the ad button adds coins. A new start on the same
        // data must show that total on the role screen and keep the fallen step as the best step.
        Play.Jumps(4);
        string step = Play.Fall();
        Play.Tap("m_PlayAdGotPoints");
        int coins = SaveData.GetPoints();
        Play.ToMenu(saved);
        Play.Tap("m_ChooseRoleButton");
        Assert.Equal(coins.ToString(), Play.Text("m_TotalPoint"));
        Assert.Equal(int.Parse(step), SaveData.GetBestStep());
    }

    [Fact]
    public void SharingFollowsTheSystemLanguageAndWeChatSignInReportsNoAccount()
    {
        Play.ToMenu();
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // Under zh-CN, sharing goes to WeChat Moments, whereas the result screen's share in
            // English goes to Facebook. The share writes share.png under persistentDataPath.
            CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
            ShareSDKHelper.S.ShareToFriend();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Contains("Share to WeChatMoments: {\"imagePath\":", Play.Output.ToString());
        Assert.Contains("share result :", Play.Output.ToString());
        Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/share.png"));
        // WeChat sign-in with no account logs error code -1.
        ShareSDKHelper.S.OnAuthClick();
        Assert.Contains("Error: fail! error code = -1; error msg = no accounts here", Play.Output.ToString());
    }
}
