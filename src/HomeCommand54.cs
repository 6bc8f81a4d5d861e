/*
 * Replaces the current popup with the one given by the id in kind[0], then refreshes the main view
 * and calls Finish. Each step waits for its completion callback before the next one starts.
 */
using System.Collections;

public class HomeCommand54 : HomeCommandBase
{
    public HomeCommand54()
    {
    }

	public override int ID
	{
		get
		{
			return (53);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int ID = kind[0];
		CoroutineObject.StartCoroutine(ExecCoroutine(ID, type, StateID, Finish));
	}

	private IEnumerator ExecCoroutine(int ID, HomeFactory.HomeScreenType type, int StateID, Handler Finish)
	{
		bool Trans = true;
		// チームスクリーンの編集モード.
		if (type == HomeFactory.HomeScreenType.Team && StateID == 4)
		{
			// In Team screen state 4, CheckTeamClose returns -1 when the team may close. Any other
			// code is shown as an error, the popup swap is skipped, and only Finish runs.
			bool loop = false;
			int e = AbstractManager<PlayerInfoManager>.GetInstance().CheckTeamClose();
			if (e != -1)
			{
				Trans = false;
				loop = true;

				AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSetError(e, () =>
				{
					loop = false;
				});

				while (loop) { yield return 0; }
			}
		}

		if (Trans)
		{
			bool loop = true;
			bool loop2 = true;

			// The old popup closes fully before the new one opens, and the refresh waits until
			// both are done.
			AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose_BeforeNotOpen(() =>
			{
				loop = false;
			}, false);

			while (loop) { yield return 0; }

			AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowOpen(type, ID, () =>
			{
				loop2 = false;
			});

			while (loop2) { yield return 0; }

			loop = true;

			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, () =>
			{
				loop = false;
			}, true);

			while (loop) { yield return 0; }
		}

		Finish();
	}
}
