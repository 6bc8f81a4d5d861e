using System;
using SocialClient;

/// <summary>
/// Sign-in and achievements through the social service. Achievements are reported and the board is
/// opened only while signed in; otherwise a report answers false at once.
/// </summary>
public class SocialAPIManager : AbstractManager<SocialAPIManager>
{
	private bool isInitialized;
	private bool isSignedIn;

	public void Initialize(FinishedInitializeCallback Finish)
	{
		if (isInitialized)
		{
			Finish(true);
			return;
		}
		SocialService.Initialize(delegate(bool success)
		{
			isInitialized = success;
			Finish(success);
		});
	}

	public void Login(FinishedLoginCallback Finish)
	{
		SocialService.Login(delegate(bool result)
		{
			isSignedIn = result;
			Finish(result);
		});
	}

	public bool GetIsSignedIn()
	{
		return isSignedIn && SocialService.IsSignedIn;
	}

	public void OpenAchievementBoard()
	{
		if (GetIsSignedIn())
		{
			SocialService.ShowAchievements();
		}
	}

	public void Report(Action<bool> Finish, string achievementId)
	{
		if (!GetIsSignedIn())
		{
			Finish(false);
			return;
		}
		SocialService.UnlockAchievement(achievementId, Finish);
	}
}
