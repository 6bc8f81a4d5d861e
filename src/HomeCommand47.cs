/*
 * Sends a friend request to the user ID of the last search result, then reloads the friend list
 * and refreshes the main view. The success and failure callbacks both only end the wait, so the
 * reload and refresh run either way and no message is shown.
 */
using System.Collections;

public class HomeCommand47 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 46;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		this.CoroutineObject.StartCoroutine(this.FriendRequestCoroutine(Finish));
	}

	private IEnumerator FriendRequestCoroutine(Handler Finish)
	{
		FriendHelperStatusModel friend = AbstractManager<FriendHelperManager>.GetInstance().SearchFriendValue();
		int ID = friend.UserID;
		bool loop = true;
		AbstractManager<FriendHelperManager>.GetInstance().FriendRequest(ID, delegate
		{
			loop = false;
		}, delegate
		{
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		loop = true;
		AbstractManager<FriendHelperManager>.GetInstance().GetFriendListConnect(delegate
		{
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, null, true);
		Finish();
		yield break;
	}
}
