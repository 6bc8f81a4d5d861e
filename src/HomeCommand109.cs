/*
 * Fetches a review URL from the API, opens it in the system browser and records the review trial
 * flag locally. The request repeats while the error handler asks for a retry. A connection message
 * is shown before each attempt and closed after the loop.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand109 : HomeCommandBase
{
	public HomeCommand109()
	{
	}
	
	public override int ID
	{
		get
		{
			return 108;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(this.ExecCoroutine(Finish));
	}
	
	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool loop = true;
		int Error = 0;
		string url = string.Empty;
		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
		while (true)
		{
			loop = true;
			Error = 0;
			AbstractManager<APIManager>.GetInstance().LinkGetReviewUrl(new HandlerLinkGetReviewUrlReceive(delegate(LinkGetReviewUrlReceived _received)
			{
				loop = false;
				url = _received.Url;
				return;
			}), new HandlerINT(delegate(int _e)
			{
				loop = false;
				Error = _e;
				return;
			}), new LinkGetReviewUrlPost());
			while (loop)
			{
				yield return 0;
			}
			// An error goes to ErrorCheck. BackToTitle ends the coroutine at once, Cancel leaves
			// the loop with Error still set, and any other choice tries again.
			if (Error != 0)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				ErrorExecute RetryCosume = ErrorExecute.None;
				bool loop2 = true;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(Error, delegate(ErrorExecute x)
				{
					RetryCosume = x;
					loop2 = false;
					return;
				});
				while (loop2)
				{
					yield return 0;
				}
				if (RetryCosume == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				if (RetryCosume == ErrorExecute.Cancel)
				{
					break;
				}
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}
			else
			{
				break;
			}
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		// Error is still non-zero after a cancel, so the URL is opened only after a successful
		// reply.
		if (Error == 0)
		{
			Application.OpenURL(url);
			loop = true;
			AbstractManager<TrialManager>.GetInstance().SetTrialLocalData(TrialManager.LocalTrialType.Revue, 1, new Handler(() =>
			{
				loop = false;
				return;
			}));
			while (loop)
			{
				yield return 0;
			}
		}
		Finish();
		yield break;
	}
}
