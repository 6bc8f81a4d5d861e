/*
 * Chooses which join screen to open from the number of selected materials and the passive skill
 * room left on the base monster. With no materials it just calls Finish; otherwise Finish is
 * passed to the screen transition.
 */
using UnityEngine;
using System;


public class HomeCommand65 : HomeCommandBase
{
	public override int ID { get { return 64; } }	

	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{		
		Boolean TansFlg = true;
		int Count = AbstractManager<MonsterJoinManager>.GetInstance().SelectMaterialMonsterCount;
		BoxMonsterStatusInfo BaseInfo = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(AbstractManager<MonsterJoinManager>.GetInstance().JoinMonsterBoxID);
		int possibleCount = BaseInfo.MonsterStatus.GetNowAddPossiblePassiveCount();
 
		if(Count > 0)
		{
			AbstractManager<MonsterJoinManager>.GetInstance().CheckPassiveSkillCount();
			int NowAddCount = AbstractManager<MonsterJoinManager>.GetInstance().AddPassiveSkillCount();
 
			// If the passive skills to add fit within what the base monster can still take, they
			// are set directly and the plain Join state opens. Otherwise they are reset and the
			// add-passive state opens.
			if( NowAddCount <= possibleCount )
			{
				AbstractManager<MonsterJoinManager>.GetInstance().SetAddPassiveSkillDirect(possibleCount);
				TansFlg = false;
				commandEvent.HomeInnerTransEvent.Invoke(null, HomeFactory.HomeScreenType.Team, (int)HomeMonsterJoinModel.StateID.Join,-1, null, true, Finish);
			}
			else
			{
				AbstractManager<MonsterJoinManager>.GetInstance().SetAddPassiveSkillInit();
				TansFlg = false;
				commandEvent.HomeInnerTransEvent.Invoke(null, HomeFactory.HomeScreenType.Team, (int)HomeMonsterJoinModel.StateID.Join_AddPassive,-1, null, true, Finish);
 
			}
		}
		
		if(TansFlg)
		{
			Finish.Invoke();
		}

	}
}
