/*
 * Opens the extra view screen for one monster of the current team or of the helper. A kind below 5
 * indexes the selected unit array, and 5 picks the helper with the favorite option hidden; 6 and
 * above do nothing. If the monster to be shown is missing, the screen stays closed.
 */
using System.Collections;

public class HomeCommand113 : HomeCommandBase
{
	public HomeCommand113()
	{
	}
	
	public override int ID
	{
		get
		{
			return 112;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(this.ExecCoroutine(kind[0], Finish));
	}
	
	private IEnumerator ExecCoroutine(int kind, Handler Finish)
	{
		if (kind < 6)
		{
			UnitMonsterStatusInfo ViewInfo = null;
			bool Open = true;
			bool showFavorite = true;
			if (kind == 5)
			{
				ViewInfo = AbstractManager<PlayerInfoManager>.GetInstance().GetHelperStatus();
				showFavorite = false;
			}
			else
			{
				ViewInfo = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnit()[kind];
			}
			HomeInnerCommonInfo CInfo = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowCInfo();
			// When MainSubChangeFlg is false the Sub monster is shown, and when it is true (as it
			// starts) the Main one.
			if (!CInfo.MainSubChangeFlg)
			{
				// A sub slot that is absent, or that has no MonsterStatus, leaves Open false.
				if (ViewInfo.Sub != null)
				{
					if (ViewInfo.Sub.MonsterStatus != null)
					{
						AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(ViewInfo.Sub.MonsterStatus, showFavorite, true);
					}
					else
					{
						Open = false;
					}
				}
				else
				{
					Open = false;
				}
			}
			else if (ViewInfo.Main.MonsterStatus != null)
			{
				AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(ViewInfo.Main.MonsterStatus, showFavorite, true);
			}
			else
			{
				Open = false;
			}
			if (Open)
			{
				// The sound plays only when a monster was set, and it plays before the screen
				// transition.
				AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(2, 0);
				bool loop = true;
				this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, 1, -1, null, false, new Handler(() =>
				{
					loop = false;
					return;
				}));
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
