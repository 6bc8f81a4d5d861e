/*
 * Opens the monster album view for an album number chosen from the calling screen and state. Exec
 * starts ExecCroutine on the base coroutine object. The coroutine first picks the album number,
 * whether the view shows its button and whether to transition at all. It then builds a monster
 * status from the album's first unique monster ID and opens the ExtraView screen, and on the Team
 * screen it may warn that the monster is not in the current team. Finish is called at the end of
 * every path.
 */
using System.Collections;

public class HomeCommand101 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 100;
		}
	}

	public HomeCommand101()
	{
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		base.CoroutineObject.StartCoroutine(this.ExecCroutine(kind, type, StateID, Finish));
	}

	private IEnumerator ExecCroutine(int[] kind, HomeFactory.HomeScreenType type, int StateID, Handler Finish)
	{
		bool ViewOpen = false;
		bool ButtonOn = true;
		int AlbumNum = 0;
		bool Trans = true;
		bool loop = true;
		// Gatya states 2 and 5 show the recommended unit's album and state 8 shows kind[0]; all
		// three hide the button.
		if (type == HomeFactory.HomeScreenType.Gatya && (StateID == 2 || StateID == 5))
		{
			ViewOpen = true;
			ButtonOn = false;
			AlbumNum = AbstractManager<GatyaManager>.GetInstance().GetNowRecommendUnitData().AlbumID;
		}
		else if (type == HomeFactory.HomeScreenType.Gatya && StateID == 8)
		{
			ViewOpen = true;
			ButtonOn = false;
			AlbumNum = kind[0];
		}
		else if (type == HomeFactory.HomeScreenType.Other)
		{
			AlbumNum = kind[0];
			// A second kind entry of 0 hides the button, and a missing one leaves it shown.
			if (kind.Length > 1 && kind[1] == 0)
			{
				ButtonOn = false;
			}
			// An album that is not yet open plays sound 4 and cancels the transition, while an
			// open one plays sound 2.
			if (!AbstractManager<PictureBookManager>.GetInstance().PictureBookOpenCheck(AlbumNum))
			{
				AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(4, 0);
				Trans = false;
			}
			else
			{
				AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(2, 0);
			}
		}
		else if (type == HomeFactory.HomeScreenType.Team && StateID == 6)
		{
			AlbumNum = kind[0];
			if (kind.Length > 1 && kind[1] == 0)
			{
				ButtonOn = false;
			}
			// On Team state 6, the pop-up window is closed and awaited before the view opens.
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
		df_AlbumMonsterStatus status = null;
		MonsterStatusInfo Info = null;
		if (Trans)
		{
			status = AbstractManager<MonsterDefineManager>.GetInstance().GetAlbumInfo(AlbumNum);
			Info = new MonsterStatusInfo(100, 0, 0, 0, 100, status.UniqueMonsterIDs[0], null);
		}
		if (Trans)
		{
			AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(Info, false, ButtonOn);
			loop = true;
			this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, 0, -1, null, true, delegate
			{
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			if (type == HomeFactory.HomeScreenType.Team && StateID == 6)
			{
				bool evol = true;
				// Here a kind[1] of 0 skips the team check as well as hiding the button.
				if (kind.Length > 1 && kind[1] == 0)
				{
					evol = false;
				}
				if (evol)
				{
					BoxMonsterStatusInfo viewmons = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();
					int[] nums = viewmons.TeamNubers;
					int nowTeamNum = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;
					bool NowTeamIn = false;
					loop = true;
					// The warning appears only when none of the monster's team numbers equals the
					// currently selected team.
					for (int i = 0; i < nums.Length; i++)
					{
						if (nums[i] == nowTeamNum)
						{
							NowTeamIn = true;
							break;
						}
					}
					if (!NowTeamIn)
					{
						AbstractManager<DialogMessageManager>.GetInstance().Message_NoTeamIn(delegate
						{
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
					}
				}
			}
		}
		Finish();
		yield break;
	}
}
