/*
 * Changes every drop of one attribute into another. The skill arguments are 1-based attributes
 * that are shifted to 0-based before use. The enable check and the execution both pick up matching
 * drops through the same lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerActiveSkill_004 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_004( PlayerActiveSkillEventClass events )
		: base( events )
	{
	}

	public override int ID {
		get {
			return 0;
		}
	}

	public override bool CheckSkillEnable( int unitIdx, int[] args )
	{
		bool ret = true;
		int targtAttr = args[0] - 1;

		List<int>pickupList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( targtAttr, false );
		// An empty pickup list, such as no drops of the target attribute on the board, disables
		// the skill.
		if( pickupList.Count == 0 ){
			ret = false;
		}

		return ret;
	}


	public override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
	{
		bool ret = true;

		// For example, args {1, 2} turns drops of attribute 0 into attribute 1.
		int targtAttr = asd.args[0] - 1;
		int dropAttr = asd.args[1] - 1;

		List<int>pickupList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( targtAttr, false );
		if( pickupList.Count > 0 ){
			ret = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill( pickupList, dropAttr, asd.effName, Finish, false );
			
		}else{
			//スキル実行できない
			ret = false;
		}

		return ret;
	}

}
