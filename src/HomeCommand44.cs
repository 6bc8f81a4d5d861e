/*
 * kind[0] selects the action: 0 deletes the selected friend after a confirmation, 1 sets favorite,
 * and 2 clears favorite. Any other value just finishes. The favorite actions ignore their error
 * code and then refresh the main view. The delete path instead reloads the friend list and closes
 * the popup, and it does nothing further if the user declines.
 */
using System.Collections;

public class HomeCommand44 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 43;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int type2 = kind[0];
		this.CoroutineObject.StartCoroutine(this.HomeCommand44Coroutine(type2, Finish));
	}

	private IEnumerator HomeCommand44Coroutine(int type, Handler Finish)
	{
		bool loop = false;
		bool Reflash = false;
		if (type == 0)
		{
			loop = true;
			bool Answer = false;
			int wsize = 0;
			// Fallback text, window size 0 and Yes/No buttons are used when the system message
			// lookup returns null.
			string text = "フレンドを削除しますか？";
			SimpleWindowManager.ButtonType btype = SimpleWindowManager.ButtonType.Yes_No;
			SystemMessage msg = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("fried_delete", 0);
			if (msg != null)
			{
				wsize = msg.WindowSize;
				text = msg.Text;
				btype = (SimpleWindowManager.ButtonType)msg.ButtonType;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(wsize, text, btype, delegate(int a)
			{
				// Only button value 1 counts as yes; any other button closes the window without
				// deleting.
				if (a == 1)
				{
					Answer = true;
				}
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			if (Answer)
			{
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				for (;;)
				{
					loop = true;
					int error = 0;
					AbstractManager<FriendHelperManager>.GetInstance().SelectFriendDelete(delegate
					{
						loop = false;
					}, delegate(int a)
					{
						loop = false;
						error = a;
					});
					while (loop)
					{
						yield return 0;
					}
					if (error == 0)
					{
						break;
					}
					loop = true;
					ErrorExecute OneMore = ErrorExecute.None;
					AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, delegate(ErrorExecute x)
					{
						OneMore = x;
						loop = false;
					});
					while (loop)
					{
						yield return 0;
					}
					// Any answer other than Retry leaves the loop, and the list reload and popup
					// close still run after a failed delete.
					if (OneMore != ErrorExecute.Retry)
					{
						break;
					}
					// Before each retry the connection message is shown again.
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				}
				// The window is closed after the loop, whether the delete succeeded or the loop
				// gave up.
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				loop = true;
				AbstractManager<FriendHelperManager>.GetInstance().GetFriendListConnect(delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
				loop = true;
				AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
			}
		}
		else if (type == 1)
		{
			Reflash = true;
			loop = true;
			AbstractManager<FriendHelperManager>.GetInstance().SelectFriendFavorite(delegate
			{
				loop = false;
			}, delegate(int a)
			{
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
		}
		else if (type == 2)
		{
			Reflash = true;
			loop = true;
			AbstractManager<FriendHelperManager>.GetInstance().SelectFriendFavoriteClear(delegate
			{
				loop = false;
			}, delegate(int a)
			{
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
		}
		if (Reflash)
		{
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, null, true);
		}
		Finish();
		yield break;
	}
}
