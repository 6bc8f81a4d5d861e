/// <summary>
/// Chooses the unit to show from the calling screen type and state, loads it into UnitViewManager,
/// and opens extra view with the chosen information state. Box, Other and Team callers look units
/// up by box ID or selection number, the gacha caller uses a prize index, and shop and extra view
/// callers build a preview from a master ID. flag records whether a unit was set; when none was,
/// Finish is called directly with no transition. The information state starts at 43, and every
/// branch except the gacha prize sets it to 1.
/// </summary>
public class HomeCommand41 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 40;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		bool flag = false;
		int openInformationState = 43;
		if (type == HomeFactory.HomeScreenType.ExtraScreen && StateID == 2)
		{
			flag = true;
			// kind[0] is taken as a box ID and its lookup result is used without a null check.
			int boxID = kind[0];
			BoxMonsterStatusInfo boxInfoForID = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(boxID);
			AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(boxInfoForID.MonsterStatus, true, true);
			openInformationState = 1;
		}
		else if (type == HomeFactory.HomeScreenType.Gatya && StateID == 1)
		{
			int idx = kind[0];
			PrizeMonsterStatus prizeMonsterStatus = AbstractManager<GatyaManager>.GetInstance().GetPrizeMonsterStatus(idx);
			if (prizeMonsterStatus != null)
			{
				// The gacha prize path keeps information state 43.
				flag = true;
				if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType != 1)
				{
					BoxMonsterStatusInfo boxInfoForID2 = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(prizeMonsterStatus.BoxId);
					AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(boxInfoForID2.MonsterStatus, true, true);
					AbstractManager<UnitViewManager>.GetInstance().SetViewMonster01Info(prizeMonsterStatus.BoxId);
				}
				else
				{
					// In tutorial type 1 the unit is built from the prize's own fields instead of
					// a box lookup, and is passed with false as the second argument.
					MonsterStatusInfo monsterStatusInfo = new MonsterStatusInfo(prizeMonsterStatus.Level, prizeMonsterStatus.Hp_Plus, prizeMonsterStatus.Atk_Plus, prizeMonsterStatus.Heal_Plus, prizeMonsterStatus.SkillLv, prizeMonsterStatus.MonsterID, null);
					AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(monsterStatusInfo, false, true);
				}
			}
		}
		else if ((type == HomeFactory.HomeScreenType.Shop && (StateID == 2 || StateID == 5)) || (type == HomeFactory.HomeScreenType.ExtraView && StateID == 32))
		{
			if (kind != null)
			{
				flag = true;
				// The preview uses fixed values: level 100, no plus values, and skill level 100,
				// for master ID kind[0].
				MonsterStatusInfo info = new MonsterStatusInfo(100, 0, 0, 0, 100, kind[0], null);
				AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(info, false, true);
				openInformationState = 1;
			}
		}
		else if (type == HomeFactory.HomeScreenType.Other && StateID == 10)
		{
			flag = true;
			int boxID2 = kind[0];
			BoxMonsterStatusInfo boxInfoForID3 = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(boxID2);
			AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(boxInfoForID3.MonsterStatus, true, true);
			openInformationState = 1;
		}
		else if (type == HomeFactory.HomeScreenType.Team)
		{
			flag = true;
			BoxMonsterStatusInfo onlyMonster = null;
			// When kind[1] is 1, kind[0] is a selection number for PlayerInfoManager. A
			// one-element kind or any other second value means kind[0] is a box ID.
			if (kind.Length > 1 && kind[1] == 1)
			{
				onlyMonster = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfoForSelectNum(kind[0]);
			}
			else
			{
				onlyMonster = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(kind[0]);
			}
			if (onlyMonster != null)
			{
				AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(onlyMonster.MonsterStatus, true, true);
				openInformationState = 1;
			}
			else
			{
				// When no unit is found, flag is cleared so only Finish runs.
				flag = false;
			}
		}
		if (flag)
		{
			this.commandEvent.HomeInnerTransEvent(CallButton, HomeFactory.HomeScreenType.ExtraView, openInformationState, -1, null, true, Finish);
		}
		else
		{
			Finish();
		}
	}
}
