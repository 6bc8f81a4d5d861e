/*
 * Sends a friend application in a coroutine and waits for either the success or the failure
 * callback, then refreshes the main view. On success it also shows the friend-apply message and
 * waits for it to close. Finish runs after both outcomes.
 */
using System.Collections;

/// <summary>
/// マイメラフレンド申請
/// </summary>
public class HomeCommand115 : HomeCommandBase
{

	public override int ID { get { return 114; } }

	/// <summary>
	/// フレンド申請
	/// </summary>
	/// <param name="Finish">Finish.</param>
	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
	                           tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(ExecCoroutine(Finish));
	}

	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool loop = true;

		// The count of already filed friends is read before the request and handed to FriendApply.
		int count = AbstractManager<FriendHelperManager>.GetInstance().GetFriendAlreadyFiledNum();

		bool Succece = true;

		//通信したらコールバック
		AbstractManager<FriendHelperManager>.GetInstance().FriendApply(count, new Handler(() => {
			loop = false;
		}), new Handler(() => {
			Succece = false;
			loop = false;
		}));

		while(loop){
			yield return 0;
		}

		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, null, true);

		if(Succece){
			loop = true;
			AbstractManager<DialogMessageManager>.GetInstance().Message_FriendApply(new Handler(() => {
				loop = false;
			}));

			while(loop){
				yield return 0;
			}
		}

		Finish.Invoke();
	}
}
