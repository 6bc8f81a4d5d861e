/*
 * Sends a friend request to the selected helper's UserID and waits for either callback; the
 * failure callback also clears success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeCommand09 : HomeCommandBase
{
	public override int ID
	{
		get { return ((int)HomeInnerManager.HomeTabCommand.FriendRequest); }
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(FriendRequestCoroutine(Finish));
	}

	IEnumerator FriendRequestCoroutine(Handler Finish)
	{
		bool loop = true;
		FriendHelperStatusModel nowHelper = AbstractManager<FriendHelperManager>.GetInstance().GetSelectHelperInfo();

		bool success = true;
		AbstractManager<FriendHelperManager>.GetInstance().FriendRequest(nowHelper.UserID, () => { loop = false; }, () => { loop = false; success = false;} );
		while(loop){
			yield return 0;
		}

		//申請状態の切り替え
		commandEvent.ResultFriendApplicationActive(1, 2);

		// The application state has been switched with 1, 2 whether or not the request succeeded.
		// Only a success shows the dialog, and Finish runs in both cases.
		loop = true;
		if(success){
			AbstractManager<DialogMessageManager>.GetInstance().Message_FriendRequest(() => { loop = false; });
			while(loop){
				yield return 0;
			}
		}
		Finish();
	}
}
