/*
 * Plays an effect on the acting enemy, then registers the skill on that same enemy with
 * EnemyActiveSkillManager for the turn count in args[0]. GetSkillMul later reports the skill as
 * effective with bRecAtAttack set. ExecSkill only starts a coroutine on SkillExecutorManager and
 * returns true at once, so Finish runs later, after the effect callback and the registration.
 * CheckSkillEnable and SimulateSkill return true without doing anything else.
 */
using System.Collections.Generic;
using System.Collections;

public class EnemyActiveSkill_022 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_022( EnemyActiveSkillEventClass events ) : base( events )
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
		// Yielding first defers all of the work below to a later frame, after ExecSkill has
		// already returned.
		yield return( true );
		WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus( enemyId );

		string effName = esd.effName;
		if( string.IsNullOrEmpty( effName ) ){
			// With no effect name set, args[1] is read as 1-based, and the values 1 to 5 each
			// select a default effect; any other value leaves effName as it was.
			int e_attr = esd.args[1]-1;
			switch( e_attr ){
			case 0: effName = "eff067"; break;
			case 1: effName = "eff068"; break;
			case 2: effName = "eff069"; break;
			case 3: effName = "eff070"; break;
			case 4: effName = "eff071"; break;
			}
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
		return(
			new SkillAffectResult.SkillResult
			{
				bEffective = true,
				bRecAtAttack = true
			}
		);
	}
}
