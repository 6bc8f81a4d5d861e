/*
 * Puts a health status on up to args[0] randomly chosen units out of the full player list. The
 * status is taken from the stone type in args[3], with a turn count drawn from args[1] to args[2]
 * inclusive. CheckSkillEnable fails only when there is no player unit. SimulateSkill and ExecSkill
 * both run SetHealthStatusToPlayer.
 */
using System;
using System.Collections.Generic;

public class EnemyActiveSkill_021 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_021( EnemyActiveSkillEventClass events ) : base( events )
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
		List<int> playerUnits = StagePlayerMonsterManager.GetInstance().GetPlayerUnitList( false );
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
		List<int> playerUnits = StagePlayerMonsterManager.GetInstance().GetPlayerUnitList( false );
		if( playerUnits.Count==0 ){
			ret = false;
		} else {
			int cnt = args[0];
			// Removes random units until at most cnt remain: five units and args[0]=2 mean three
			// removals. When cnt is at least the count, nothing is removed.
			while( playerUnits.Count > cnt ){
				// 対象外にします
				int targetNum = UnityEngine.Random.Range( 0, playerUnits.Count );
				playerUnits.RemoveAt( targetNum );
			}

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
