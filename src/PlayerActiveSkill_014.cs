/*
 * Applies a defense-down status to enemies for args[0] turns. Before that, it clears any existing
 * defense-down from all enemies and removes enemy active skills of kinds 7 and 8.
 */
using UnityEngine;

public class PlayerActiveSkill_014 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_014( PlayerActiveSkillEventClass events )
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
		
		int uIdx = 0;

		//防御低下は同時に複数付与しない
		WavEnemyManager.HealthStatusKind healthKind = WavEnemyManager.HealthStatusKind.DefDown;
		EnemyActiveSkillManager.GetInstance().HealthStatusClearForAllEnemies( healthKind );

		//スキルによる効果を全部無効に
		EnemyActiveSkillManager.GetInstance().RemoveActiveSkillsByKind( -1, 7 );
		EnemyActiveSkillManager.GetInstance().RemoveActiveSkillsByKind( -1, 8 );

		//状態異常の期限
		int nTurnCount = asd.args[0];

		// args[1] is a percentage that becomes a multiplier: 40 gives 0.6. A periodic attack value
		// of 0 is passed.
		float healthVal = 1 - asd.args[1] / 100f;
		ret = SkillExecutorManager.GetInstance().PlayerUnitSetsHealthStatusToEnemies_CalcSkill( 
			unitIdx, 
			uIdx, 
			healthKind,
			nTurnCount, 
			healthVal, 
			0,
			asd.effName,
			Finish
			);

		return ret;
	}
}
