/*
 * Selects the friend helper at index kind[0]. If SetHelper accepts it, builds status for the
 * helper's main unit and, when one exists, its sub unit, registers both with PlayerInfoManager,
 * plays a sound and moves to the Quest screen with state kind[1]. On success Finish is handed to
 * that transition; otherwise it is called directly.
 */
using UnityEngine;

public class HomeCommand35 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 34;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int helperIndex = kind[0];
		int questState = kind[1];
		bool finishNow = true;
		if (AbstractManager<FriendHelperManager>.GetInstance().SetHelper(helperIndex))
		{
			FriendHelperStatusModel selectHelperInfo = AbstractManager<FriendHelperManager>.GetInstance().GetSelectHelperInfo();
			MonsterStatusInfo friend = null;
			// A SubUnitMasterID of -1 means no sub unit, so friend stays null.
			if (selectHelperInfo.SubUnitMasterID != -1)
			{
				// The sub unit gets a fixed skill level of 1, whereas the main unit uses
				// MainActiveSkillLv.
				friend = new MonsterStatusInfo(selectHelperInfo.SubUnitLevel, selectHelperInfo.SubUnitHPPlus, selectHelperInfo.SubUnitATKPlus, selectHelperInfo.SubUnitRecoveryPlus, 1, selectHelperInfo.SubUnitMasterID, null);
			}
			AbstractManager<PlayerInfoManager>.GetInstance().SetHellper(new MonsterStatusInfo(selectHelperInfo.MainUnitLevel, selectHelperInfo.MainUnitHPPlus, selectHelperInfo.MainUnitATKPlus, selectHelperInfo.MainUnitRecoveryPlus, selectHelperInfo.MainActiveSkillLv, selectHelperInfo.MainUnitMasterID, null), friend);
			finishNow = false;
			AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0002", 0);
			this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, questState, -1, null, true, Finish);
		}
		if (finishNow)
		{
			Finish();
		}
	}
}
