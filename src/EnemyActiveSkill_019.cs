/*
 * Puts a health status on the player units of one attribute. The status is chosen from the stone
 * type in args[3], and the turn count is drawn between args[1] and args[2]. CheckSkillEnable fails
 * when no unit has the 1-based attribute in args[0]. SimulateSkill and ExecSkill both go through
 * SetHealthStatusToPlayer, with the simulation flag set or cleared.
 */
using System;
using System.Collections.Generic;

public class EnemyActiveSkill_019 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_019( EnemyActiveSkillEventClass events ) : base( events )
	{
	}

	public override int ID
	{
		get
		{
			return( 0 );
		}
	}

	public override bool CheckSkillEnable( int enemyId, int[] args )
	{
		bool ret = true;
		int attr = args[0]-1;
		List<int> playerUnits = StagePlayerMonsterManager.GetInstance().GetPlayerUnitListByAttr( attr, false );
		if( playerUnits.Count==0 ){
			ret = false;
		} else {
			// 使用にあたり特に他のチェックは不要
		}
		return( ret );
	}

	public override bool SimulateSkill( int enemyId, int[] args, Handler Finish )
	{
		return( SetHealthStatusToPlayer( enemyId, args, null, Finish, true ) );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		return( SetHealthStatusToPlayer( enemyId, esd.args, esd.effName, Finish, false ) );
	}

	private bool SetHealthStatusToPlayer( int enemyId, int[] args, string effName, Handler Finish, bool bSimulation=false )
	{
		bool ret = true;
		int w_attr = args[0]-1;
		List<int> playerUnits = StagePlayerMonsterManager.GetInstance().GetPlayerUnitListByAttr( w_attr, false );
		if( playerUnits.Count==0 ){
			ret = false;
		} else {
			StagePlayerMonsterManager.HealthStatusKind statusKind;
			// turnCounterを設定
			int turnCounter = UnityEngine.Random.Range( args[1], args[2]+1 );
			statusKind = StagePlayerMonsterManager.GetInstance().ConvertStoneTypeToPlayerHealthStatus( (DropFactory.StoneType)(args[3]) );
			ret = SkillExecutorManager.GetInstance().EnemyUnitSetsHealthStatusToPlayerUnits_CalcSkill(
				enemyId, playerUnits, 
				statusKind, turnCounter, 1f, 0, effName, 
				Finish, bSimulation );
		}
		return( ret );
	}
}
