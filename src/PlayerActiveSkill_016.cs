/*
 * Combines an ailment cure with a heal. args[0] is a stone type that is mapped to an ailment kind,
 * and args[1] is the heal amount as a percentage of max HP. Paralysis is checked and cured on
 * every party monster, while other ailments are handled only on the caster.
 */
using UnityEngine;

public class PlayerActiveSkill_016 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_016( PlayerActiveSkillEventClass events )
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
			//麻痺は全体
			
			//スキル発動条件になるかどうか
			for( int i = 0; i < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); i++ ){
				StagePlayerMonsterManager.MonsterStatus mStat = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(i);
				ret |= mStat.HealthStatusCheck( healthKind );
			}
		}else{
			//単体
			int uIdx = unitIdx;
			StagePlayerMonsterManager.MonsterStatus mStat = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(uIdx);
			ret |=  mStat.HealthStatusCheck( healthKind );
		}
		
		// If no target has the matching ailment, the skill stays usable while HP is below full. So
		// it can be used whenever either the cure or the heal has work to do.
		if( !ret ) {	//回復対象でないなら、回復を試みる
			ret = !StagePlayerManager.GetInstance().IsHpFull();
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
		if( healthKind == StagePlayerMonsterManager.HealthStatusKind.Paralyze ){
			//麻痺は全体

			//状態異常付与実行
			for( int i = 0; i < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); i++ ){
				StagePlayerMonsterManager.MonsterStatus mStat = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(i);
				
				ret |=  mStat.HealthStatusRecover( healthKind, asd.effName, Finish );
			}
			
		}else{
			//単体
			int uIdx = unitIdx;
			
			StagePlayerMonsterManager.MonsterStatus mStat = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(uIdx);	//ターゲットが指定バフを所持していたら復活する
			
			ret |=  mStat.HealthStatusRecover( healthKind, asd.effName, Finish );
		}



		//HP回復
		{
			int uIdx = 0;
			
			int nTargetVal;
			
			//HP回復1 回復量は最大HPに対する割合。
			nTargetVal = (int)( StagePlayerManager.GetInstance().GetMaxHP() *  asd.args[1] / 100f );		

			// ret accumulates over every recovery call and this heal. ExecSkill therefore returns
			// true if any cure or the heal returns true.
			ret |= SkillExecutorManager.GetInstance().PlayerUnitRecovers_CalcSkill(
				unitIdx,
				uIdx,
				nTargetVal,
				1,
				asd.effName,
				Finish
				);

		}



		return ret;
	}

}
