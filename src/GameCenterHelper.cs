/*
 * Tracks Game Center sign-in state as a Unity singleton. The authentication handler stores the
 * outcome in GameCenterState and, on success, builds a readable User string from Social.localUser.
 * The score and progress handlers only log the reported result.
 */
using UnityEngine;
using Zalvora.Common;


using UnityEngine.SocialPlatforms;

[TMonoSingleton("[Tools]/GameCenterHelper")]
public class GameCenterHelper : TMonoSingleton<GameCenterHelper>
{
	/// <summary>
	/// Stays false until HandleAuthenticated reports success, and a later failed report sets it
	/// back to false.
	/// </summary>
	public bool GameCenterState=false;
	public string User;
	public void Init()
	{
		Social.localUser.Authenticate(HandleAuthenticated);
	}
	public void OpenLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}
	public void SetLeaderboardScore(string leaderBoardId, int score)
	{
		Social.ReportScore(score, leaderBoardId, HandleScoreReported);
	}
	public void OpenAchievement()
	{
		Social.ShowAchievementsUI();
	}
	public void SetAchievementProgress(string achievementID,float progress)
	{
		Social.ReportProgress(achievementID, progress, HandleProgressReported);
	}
	
	private void HandleScoreReported( bool success )
	{
		Log.i("*** HandleScoreReported: success = " + success);
	}
	private void HandleProgressReported( bool success )
	{
		Log.i("*** HandleProgressReported: success = " + success);
	}
	private void HandleAuthenticated( bool success )
	{
		GameCenterState=success;
		Log.i("*** HandleAuthenticated: success = " + success);
		if (success)
		{
			User="Username: " + Social.localUser.userName + "\nUser ID: " + Social.localUser.id + "\nIsUnderage: " + Social.localUser.underage;
			Log.i(User);
		}
	}
}
