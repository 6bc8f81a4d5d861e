/*
 * Opens the achievement board, signing in first if needed. When not signed in, it initializes the
 * social client and logs in. A successful login deletes the Google login save file before opening
 * the board, and a failed login writes that file if it does not exist yet. Finish is called right
 * away, before any of these callbacks return.
 */
using UnityEngine;

public class HomeCommand108 : HomeCommandBase
{
	public HomeCommand108()
	{
	}
	
	public override int ID
	{
		get
		{
			return 107;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		if (AbstractManager<SocialAPIManager>.GetInstance().GetIsSignedIn())
		{
			AbstractManager<SocialAPIManager>.GetInstance().OpenAchievementBoard();
		}
		else
		{
			AbstractManager<SocialAPIManager>.GetInstance().Initialize(new SocialClient.FinishedInitializeCallback((bool Success) =>
			{
				if (Success)
				{
					AbstractManager<SocialAPIManager>.GetInstance().Login(new SocialClient.FinishedLoginCallback((bool result) =>
					{
						if (result)
						{
							AbstractManager<SaveFileManager>.GetInstance().DeleteFileGoogleLogin();
							AbstractManager<SocialAPIManager>.GetInstance().OpenAchievementBoard();
						}
						else if (!AbstractManager<SaveFileManager>.GetInstance().SaveFileGoogleLoginExist())
						{
							AbstractManager<SaveFileManager>.GetInstance().SaveFileGoogleLogin();
						}
					}));
				}
			}));
		}
		Finish();
	}
}
