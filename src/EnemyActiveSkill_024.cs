/*
 * Plays an effect on the acting enemy inside a coroutine and waits for the effect's callback. It
 * then registers the skill on the same enemy for the turn count in args[0] and calls Finish.
 * ExecSkill returns true as soon as the coroutine starts, so callers learn of completion only
 * through Finish. GetSkillMul turns the registered skill into an effective result carrying a value
 * for enemyActionTurnMinus. CheckSkillEnable and SimulateSkill simply return true.
 */
using System.Collections.Generic;
using System.Collections;

public class EnemyActiveSkill_024 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_024( EnemyActiveSkillEventClass events ) : base( events )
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
		// 使用にあたり特に他のチェックは不要
		bool ret = true;
		return( ret );
	}

	public override bool SimulateSkill( int enemyId, int[] args, Handler Finish )
	{
		bool ret = true;
		return( ret );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		bool ret = true;
		AbstractManager<SkillExecutorManager>.GetInstance().StartCoroutine( ExecSkillCoroutine( enemyId, esd, Finish ) );
		return( ret );
	}

	private IEnumerator ExecSkillCoroutine( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		// The initial yield means nothing below runs within the ExecSkill call itself.
		yield return( true );
		WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus( enemyId );

		string effName = esd.effName;
		if( string.IsNullOrEmpty( effName ) ){
			effName = "eff073";
		}

		bool bWait = true;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtEnemy( enemy, effName, 
			delegate {
				bWait = false;
			});
		while( bWait ){ yield return( true ); }

		// 敵のデバフ状態を登録
		int kind_id = esd.kind_id;
		int nTurnCount = esd.args[0];	// ターンカウントは引数１が共通で採用
		int targetEnemyId = enemyId;
		AbstractManager<EnemyActiveSkillManager>.GetInstance().RegisterActiveSkill( enemyId, targetEnemyId, kind_id, esd.args, nTurnCount );
		Finish();
	}

	public override SkillAffectResult.SkillResult GetSkillMul( EnemyActiveSkillManager.EnemyActiveSkillInfo easi )
	{
		SkillAffectResult.SkillResult res = new SkillAffectResult.SkillResult();
		const int tn = 1;	// turnの引数差
		res.bEffective = true;
		// tn picks entry 1 of easi.param, so with param {3, 2} enemyActionTurnMinus becomes 2.
		res.enemyActionTurnMinus = easi.param[tn];		// 行動遅延マイナス
		return( res );
	}
}
