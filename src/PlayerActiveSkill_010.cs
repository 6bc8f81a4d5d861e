/*
 * Cures one ailment, chosen by converting the stone type in args[0] into a player health status
 * kind. Paralysis is checked and cured across every party monster, while any other kind is handled
 * only on the caster. CheckSkillEnable returns true only when at least one of those targets
 * currently has the ailment.
 */
using UnityEngine;

public class PlayerActiveSkill_010 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_010( PlayerActiveSkillEventClass events )
		: base( events )
	{
	}

	public override int ID {
		get {
			return 0;
		}
	}

	//状態異常回復
	public override bool CheckSkillEnable( int unitIdx, int[] args )
	{
		//状態異常である
		bool ret = false;

		//石種ごとに、回復状態異常が異なる
		int stone_type = args[0];

		//回復できる状態異常種類
		StagePlayerMonsterManager.HealthStatusKind healthKind = StagePlayerMonsterManager.GetInstance().ConvertStoneTypeToPlayerHealthStatus( (DropFactory.StoneType)stone_type );

		if( healthKind == StagePlayerMonsterManager.HealthStatusKind.Paralyze ){
			//麻痺のみ全体

			//スキル発動条件になるかどうか
			for( int i = 0; i < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); i++ ){
				StagePlayerMonsterManager.MonsterStatus mStat = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(i);
				// ret accumulates with |=, so a single paralyzed monster is enough to enable the
				// skill.
				ret |= mStat.HealthStatusCheck( healthKind );
			}
		}else{
			//単体
			int uIdx = unitIdx;

			StagePlayerMonsterManager.MonsterStatus mStat = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(uIdx);
			ret |=  mStat.HealthStatusCheck( healthKind );
		}

		return ret;
	}
	
	public override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
	{
		bool ret = false;

		//石種ごとに、回復状態異常が異なる
		int stone_type = asd.args[0];

		//回復できる状態異常種類
		StagePlayerMonsterManager.HealthStatusKind healthKind = StagePlayerMonsterManager.GetInstance().ConvertStoneTypeToPlayerHealthStatus( (DropFactory.StoneType)stone_type );

		// Paralysis is cured across the whole party, matching the enable check. Other ailments
		// are cured only on the caster.
		if( healthKind == StagePlayerMonsterManager.HealthStatusKind.Paralyze ){
			//麻痺のみ全体
			Handler fin = Finish;
			for( int i = 0; i < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); i++ ){
				StagePlayerMonsterManager.MonsterStatus pStat = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(i);
				if( pStat.HealthStatusCheck( healthKind ) ){
					ret |= pStat.HealthStatusRecover( healthKind, asd.effName, fin );
					fin = delegate {};
				}
			}
			// If no party member was paralyzed, ret stays false. Control then falls through to the
			// caster-only recovery below, which receives Finish.
			if( ret ){
				return ret;
			}
		}

		StagePlayerMonsterManager.MonsterStatus mStat = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(unitIdx);

		ret = mStat.HealthStatusRecover( healthKind, asd.effName, Finish );

		return ret;
	}

}
