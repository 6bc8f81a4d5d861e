/*
 * Sends a friend apply when kind[1] is 0, otherwise a cancel, for entry kind[0]. It then reloads
 * the friend list and refreshes the main view. The apply confirmation is shown only when the apply
 * succeeded.
 */
using System.Collections;

public class HomeCommand43 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 42;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int idx = kind[0];
		bool Apply = kind[1] == 0;
		this.CoroutineObject.StartCoroutine(this.FriendRequestCoroutine(idx, Apply, Finish));
	}

	private IEnumerator FriendRequestCoroutine(int FriendNum, bool Apply, Handler Finish)
	{
		bool loop = true;
		bool Succece = true;
		if (Apply)
		{
			AbstractManager<FriendHelperManager>.GetInstance().FriendApply(FriendNum, delegate
			{
				loop = false;
			}, delegate
			{
				Succece = false;
				loop = false;
			});
		}
		else
		{
			// Cancel has no failure callback, so Succece stays true; it only matters for apply.
			AbstractManager<FriendHelperManager>.GetInstance().FriendCancel(FriendNum, delegate
			{
				loop = false;
			});
		}
		while (loop)
		{
			yield return 0;
		}
		// The list reload and view refresh run even after a failed apply.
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
		if (Apply && Succece)
		{
			loop = true;
			AbstractManager<DialogMessageManager>.GetInstance().Message_FriendApply(delegate
			{
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
		}
		Finish();
		yield break;
	}
}
