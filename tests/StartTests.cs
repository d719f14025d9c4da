/*
 * Follows a fresh start from the splash: within 1.5 s the loading text shows a percent, sign-in
 * succeeds and the banner loads; by 4.5 s the menu shows Endless, the version, the boy role and
 * the banner.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashLoadsWithPercentSignsInShowsBannerAndOpensTheMenu()
    {
        Play.Start();
        StandIn.RunSeconds(1.5f);
        Assert.Matches(@"^\d+%$", Play.Text("m_ProgressImage"));
        Assert.Contains("HandleAuthenticated: success = True", Play.Output.ToString());
        Assert.Contains("Banner loaded", Play.Output.ToString());
        StandIn.RunSeconds(3f);
        Assert.Equal("Endless Mode", Play.Text("m_ModeText"));
        Assert.Equal(GameStart.Version, Play.Text("m_Version"));
        Assert.Equal("uiroleBoy", Play.Find<UnityEngine.UI.Image>("m_RoleImage").sprite.name);
        Assert.Contains("Banner shown", Play.Output.ToString());
        Assert.Empty(StandIn.Exceptions);
    }
}
