/// <summary>
/// From quest states 3 or 7 it looks up the helper entry kind[0] and loads its main unit, plus its
/// sub unit when SubUnitMasterID is not -1, into UnitViewManager. It then plays a sound and opens
/// extra view state 42. If the entry is missing or its main unit ID is -1, Finish is called with no
/// transition and no sound.
/// </summary>
public class HomeCommand42 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 41;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		bool flag = false;
		if (type == HomeFactory.HomeScreenType.Quest && (StateID == 3 || StateID == 7))
		{
			flag = true;
			FriendHelperStatusModel friendHelperStatusModel = null;
			if (type == HomeFactory.HomeScreenType.Quest)
			{
				int idx = kind[0];
				friendHelperStatusModel = AbstractManager<FriendHelperManager>.GetInstance().GetHelper(idx);
			}
			else
			{
				int idx2 = kind[0];
				friendHelperStatusModel = AbstractManager<FriendHelperManager>.GetInstance().GetFriend(idx2);
			}
			if (friendHelperStatusModel != null && friendHelperStatusModel.MainUnitMasterID != -1)
			{
				MonsterStatusInfo mInfo1 = new MonsterStatusInfo(friendHelperStatusModel.MainUnitLevel, friendHelperStatusModel.MainUnitHPPlus, friendHelperStatusModel.MainUnitATKPlus, friendHelperStatusModel.MainUnitRecoveryPlus, friendHelperStatusModel.MainActiveSkillLv, friendHelperStatusModel.MainUnitMasterID, null);
				// With no sub unit, the single-unit overload is used.
				if (friendHelperStatusModel.SubUnitMasterID == -1)
				{
					AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(mInfo1, true, true);
				}
				else
				{
					// The sub unit is built with skill level fixed at 1, while the main unit uses
					// MainActiveSkillLv.
					MonsterStatusInfo mInfo2 = new MonsterStatusInfo(friendHelperStatusModel.SubUnitLevel, friendHelperStatusModel.SubUnitHPPlus, friendHelperStatusModel.SubUnitATKPlus, friendHelperStatusModel.SubUnitRecoveryPlus, 1, friendHelperStatusModel.SubUnitMasterID, null);
					AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(mInfo1, mInfo2);
				}
			}
			else
			{
				flag = false;
			}
		}
		if (flag)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0002", 0);
			this.commandEvent.HomeInnerTransEvent(CallButton, HomeFactory.HomeScreenType.ExtraView, 42, -1, null, true, Finish);
		}
		else
		{
			Finish();
		}
	}
}
