/*
 * Adds turns to the ailment durations of enemies. After one frame, the coroutine starts a separate
 * coroutine for each living enemy that is not already paralyzed. Each of those waits a fixed
 * delay, plays an effect on its enemy and then calls HealthStatusAddTurnCount with args[0]. A
 * shared counter tracks the pending enemy coroutines, and Finish runs once that counter reaches
 * zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_007 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_007( PlayerActiveSkillEventClass events )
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
		return ret;
	}


	public override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
	{
		bool ret = true;
		int addedTurns = asd.args[0];

		SkillExecutorManager.GetInstance().StartCoroutine( ExecSkillCoroutine( addedTurns , asd.effName, Finish ) );

		return ret;
	}
	private IEnumerator ExecSkillCoroutine( int addTurns, string effName, Handler Finish )
	{
		yield return 0;	//1フレーム待つ

		// eCount is raised before each child coroutine starts and lowered in that child's
		// callback. If no enemy qualifies, it stays 0 and Finish runs right after the loop.
		int eCount = 0;
		for( int i = 0; i < WavEnemyManager.GetInstance().GetEnemyCount(); i++ )
		{
			WavEnemyManager.EnemyStatus enemy = WavEnemyManager.GetInstance().GetEnemyStatusByIdx(i);
			if( enemy.IsDead() ){
				//生きていない敵は、麻痺にも掛からない
			}else if( enemy.HealthStatusCheck( WavEnemyManager.HealthStatusKind.Paralyze ) ){
				//既に麻痺の敵爆弾には掛からない
			}else{
				eCount++;
				//回転する火の玉バフ？
				if( effName == null || effName.Length == 0 ){
					effName = "eff023";
				}
				
				SkillExecutorManager.GetInstance().StartCoroutine(AdditionsTurnCountToEnemy_ExecSkillCoroutine( enemy, addTurns, effName, new Handler(() => {
					eCount--;
				}) ));


			}

		}
		while( eCount > 0 ) {
			yield return 0;
		}		
		Finish();

	}

	private IEnumerator AdditionsTurnCountToEnemy_ExecSkillCoroutine( WavEnemyManager.EnemyStatus enemy, int addTurns, string effName, Handler Finish )
	{
		// The delay is 30 frames at the target frame rate, scaled by DesignationFrameMul. For
		// example, a multiplier of 1 at 60 fps waits 0.5 seconds.
		yield return new WaitForSeconds( 30f * NewGameManager.GetInstance().DesignationFrameMul() / Application.targetFrameRate );
		
		bool bWait = true;
		SkillExecutorManager.GetInstance().SkillEffectAtEnemy( enemy, effName,new Handler(() => {
			bWait = false;
		}) );
		
		while( bWait ){
			yield return 0;
		}

		enemy.HealthStatusAddTurnCount( addTurns );

		Finish();
	}

}
