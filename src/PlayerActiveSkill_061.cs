/*
 * Changes the drops found around the enemies to one attribute. PickupDropsAroundTheEnemies gathers
 * drop indices around every enemy without duplicates. CheckSkillEnable uses that list to see
 * whether any drop would change, and ExecSkill passes the same list to the executor.
 */
using UnityEngine;
using System.Collections.Generic;
using Consts;

public class PlayerActiveSkill_061 : PlayerActiveSkillBase {
	public PlayerActiveSkill_061(PlayerActiveSkillEventClass events) : base(events){
	}
	
	public override int ID {get{return 0;}}

	public	override bool	CheckSkillEnable( int unitIdx, int[] args ) {
		bool	bResult = true;														// validate	
		// args[0] is one-based, so args[0] = 3 targets attribute 2.
		int		attrNo	= args[0]-1;
		List<int>	res = PickupDropsAroundTheEnemies();
		if ( res.Count > 0 ) {
			int	nChkCnt = 0;
			for( int idx=0; idx<res.Count; idx++ ) {
				StageDropsObject	sdo	= AbstractManager<StageDropManager>.GetInstance().GetDropStatus( res[idx] );
				DropFactory.DropColor	color = sdo.thisColor;
				// Drops already of the target attribute are skipped; the first drop that differs
				// is enough, so the loop stops there.
				if ( AbstractManager<StagePlayerManager>.GetInstance().ConvertDropColorToAttribute( color, 6 ) == attrNo ) continue;
				nChkCnt++;
				break;
			}
			// Disabled when every nearby drop already has the target attribute, or when no drop
			// lies near any enemy.
			if ( nChkCnt == 0 ) {
				bResult = false;
			}
		} else {
			bResult = false;
		}
		return(bResult);
	}
	
	public	override bool	ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish ) {
		bool	bResult = true;														// validate	
		int		attrNo	= asd.args[0]-1;
		List<int>	res = PickupDropsAroundTheEnemies();
		if ( res.Count > 0 ) {
			bResult = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropAttr_ExecSkill( res, attrNo, asd.effName, Finish, false );
		} else {
			// With no drops near any enemy, nothing starts and Finish is not called here.
			bResult = false;
		}
		return(bResult);
	}
	private List<int> PickupDropsAroundTheEnemies() {
		List<int>	resList = new List<int>();
		for( int idx=0; idx<AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount(); idx++ ) {
			int	eiIdx = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyIdByIdx( idx );
			List<int>	res = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupDropsAroundTheEnemy( eiIdx, false );
			foreach( int ds_idx in res ) {
				// A drop near more than one enemy is kept once, in the order it is first found.
				if ( resList.Contains( ds_idx ) ) continue;
				resList.Add( ds_idx );
			}
		}
		return resList;
	}
}
