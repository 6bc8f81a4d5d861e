/*
 * Plays an effect on the acting enemy, using a default name when esd.effName is null or empty.
 * Once the effect's callback fires, it registers the skill on that same enemy for args[0] turns
 * and calls Finish. ExecSkill only starts this coroutine and returns true. GetSkillMul reports the
 * registered skill as effective with bRecAtAttack set. CheckSkillEnable and SimulateSkill return
 * true and do nothing else.
 */
using System.Collections.Generic;
using System.Collections;

public class EnemyActiveSkill_025 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_025( EnemyActiveSkillEventClass events ) : base( events )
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
		yield return( true );
		WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus( enemyId );

		string effName = esd.effName;
		if( string.IsNullOrEmpty( effName ) ){
			effName = "eff066";
		}

		bool bWait = true;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtEnemy( enemy, effName, 
			delegate {
				bWait = false;
			});
		// The loop yields each frame until the callback clears bWait; moving registration above it
		// would register the skill before the effect ends.
		while( bWait ){ yield return( true ); }

		// 敵のデバフ状態を登録
		int kind_id = esd.kind_id;
		// Both the using and the target enemy are enemyId, so the skill is registered on the enemy
		// that cast it.
		int nTurnCount = esd.args[0];	// ターンカウントは引数１が共通で採用
		int targetEnemyId = enemyId;
		AbstractManager<EnemyActiveSkillManager>.GetInstance().RegisterActiveSkill( enemyId, targetEnemyId, kind_id, esd.args, nTurnCount );
		Finish();
	}

	public override SkillAffectResult.SkillResult GetSkillMul( EnemyActiveSkillManager.EnemyActiveSkillInfo easi )
	{
		return(
			new SkillAffectResult.SkillResult
			{
				bEffective = true,
				bRecAtAttack = true
			}
		);
	}
}
