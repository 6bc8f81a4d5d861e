/*
 * Puts a health status on the player units returned by GetPlayerUnitListByType for args[0], which
 * is passed without subtracting 1. The status comes from the stone type in args[3] and lasts a
 * turn count drawn from args[1] to args[2]. CheckSkillEnable fails only when the lookup finds no
 * unit.
 */
using System;
using System.Collections.Generic;

public class EnemyActiveSkill_020 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_020( EnemyActiveSkillEventClass events ) : base( events )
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
		int attr = args[0];
		List<int> playerUnits = StagePlayerMonsterManager.GetInstance().GetPlayerUnitListByType( attr, false );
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

	/// <summary>
	/// The lookup is repeated here rather than taken from CheckSkillEnable, so an empty list at run
	/// time returns false before any status is set.
	/// </summary>
	private bool SetHealthStatusToPlayer( int enemyId, int[] args, string effName, Handler Finish, bool bSimulation=false )
	{
		bool ret = true;
		int attr = args[0];
		List<int> playerUnits = StagePlayerMonsterManager.GetInstance().GetPlayerUnitListByType( attr, false );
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
