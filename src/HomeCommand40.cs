/*
 * Runs a friend search and repeats it through the error dialog until it succeeds or the dialog
 * says to stop. Error codes 0 and 1 count as success. For any other code ErrorCheck decides what
 * happens: BackToTitle ends the coroutine without calling Finish, None stops without showing
 * results, and any other answer searches again. On success it shows a no-users message, an
 * already-friends message, or opens extra view state 45.
 */
using System.Collections;

public class HomeCommand40 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 39;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		this.CoroutineObject.StartCoroutine(this.FriendSearchCoroutine(Finish));
	}

	private IEnumerator FriendSearchCoroutine(Handler Finish)
	{
		bool loop = true;
		bool Next = false;
		for (;;)
		{
			int errornum = 0;
			loop = true;
			AbstractManager<FriendHelperManager>.GetInstance().SearchFriend(delegate
			{
				loop = false;
			}, delegate(int a)
			{
				errornum = a;
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			if (errornum == 0 || errornum == 1)
			{
				Next = true;
				break;
			}
			bool e_loop = true;
			ErrorExecute retry = ErrorExecute.None;
			AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(errornum, delegate(ErrorExecute x)
			{
				retry = x;
				e_loop = false;
			});
			while (e_loop)
			{
				yield return 0;
			}
			if (retry == ErrorExecute.BackToTitle)
			{
				yield break;
			}
			if (retry == ErrorExecute.None)
			{
				break;
			}
		}
		if (Next)
		{
			FriendHelperStatusModel SearchFriendData = AbstractManager<FriendHelperManager>.GetInstance().SearchFriendValue();
			if (SearchFriendData == null)
			{
				// GetThisFriendIDFlg chooses between no-users message variant 1 and variant 0.
				if (AbstractManager<FriendHelperManager>.GetInstance().GetThisFriendIDFlg())
				{
					loop = true;
					AbstractManager<DialogMessageManager>.GetInstance().Message_FriendNoUsers(1, delegate
					{
						loop = false;
					});
					while (loop)
					{
						yield return 0;
					}
				}
				else
				{
					loop = true;
					AbstractManager<DialogMessageManager>.GetInstance().Message_FriendNoUsers(0, delegate
					{
						loop = false;
					});
					while (loop)
					{
						yield return 0;
					}
				}
			}
			else if (AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(SearchFriendData.MainUnitMasterID) == null)
			{
				// A result whose main unit has no monster definition gets the same variant 0
				// no-users message as an empty result.
				loop = true;
				AbstractManager<DialogMessageManager>.GetInstance().Message_FriendNoUsers(0, delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
			}
			else if (SearchFriendData.FriendFlg)
			{
				loop = true;
				AbstractManager<DialogMessageManager>.GetInstance().Message_FriendAlready(delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
			}
			else
			{
				loop = true;
				// Opens the result screen only when a result exists, its main unit is known, and
				// the user is not already a friend.
				this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, 45, -1, null, true, delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
			}
		}
		Finish();
		yield break;
	}
}
