/*
 * Poisons enemies for args[0] turns, after first clearing any existing poison from all enemies.
 * The per-turn damage is args[1] percent of the caster main unit's atk, scaled by passive and
 * active atkMul.
 */
using UnityEngine;

public class PlayerActiveSkill_015 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_015( PlayerActiveSkillEventClass events )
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
		
		//毒は同時に複数付与しない
		WavEnemyManager.HealthStatusKind healthKind = WavEnemyManager.HealthStatusKind.Poison;
		EnemyActiveSkillManager.GetInstance().HealthStatusClearForAllEnemies( healthKind );


		int nTurnCount;
		int periodAttackVal;
		
		nTurnCount = asd.args[0];

		StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit( unitIdx );				

		//効果値修正
		float fCoef = asd.args[1] / 100f;
		// The base value is truncated to an int before the multipliers apply and is truncated
		// again afterwards. For example, atk 1000, args[1] of 25 and an atkMul of 1.1 give 250 and
		// then 275.
		float fEffVal = (int)( pUnit.mainParam.atk * fCoef );

		SkillAffectResult.SkillResult add_ret 
			= PlayerPassiveSkillManager.GetInstance().GetPlayerPassiveSkillMul( 
				unitIdx, uIdx, delegate() {}, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All
					);
		if( add_ret.atkMul != 1f ){
			fEffVal *= add_ret.atkMul;
		}

		SkillAffectResult.SkillResult add_ret2
			= PlayerActiveSkillManager.GetInstance().GetPlayerActiveSkillMul( 
				unitIdx, uIdx, delegate() {}
					);
		if( add_ret2.atkMul != 1f ){
			fEffVal *= add_ret2.atkMul;
		}
		periodAttackVal = (int)( fEffVal );
		


		// A status value of 1 is passed, and periodAttackVal carries the per-turn poison damage.
		ret = SkillExecutorManager.GetInstance().PlayerUnitSetsHealthStatusToEnemies_CalcSkill( 
			unitIdx, 
			uIdx, 
			healthKind,
			nTurnCount, 
			1,
			periodAttackVal,
			asd.effName,
			Finish
			);

		return ret;
	}
}
