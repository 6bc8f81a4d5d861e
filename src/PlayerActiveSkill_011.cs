/*
 * Attacks enemies with a percentage of the whole party's attack. For each party slot, the main
 * unit's atk and, if present, the sub unit's current total ATK are each adjusted by
 * AffectPlayerAttackPowerSkills. The adjusted values are summed, scaled by args[0] and sent as a
 * non-slash attack with no attribute.
 */
using UnityEngine;

public class PlayerActiveSkill_011 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_011( PlayerActiveSkillEventClass events )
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


		int nTargetVal, defSideUIdx;

		float fAtkSum = 0;
		for( int mIdx = 0; mIdx < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); mIdx++ ){
			StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(mIdx);
			
			for( int pos = 0; pos < 2; pos++ ) {	//メインサブ
				StagePlayerMonsterManager.MonsterStatus.UnitParam param;
				float fAtkVal;
				if( pos == 0 ){
					param = pUnit.mainParam;
					fAtkVal = param.atk;
				}else{
					param = pUnit.subParam;
					if( param != null ){
						fAtkVal = pUnit.m_statusInfo.SubInfo.NowAllATK();
					}else{
						// A missing sub unit contributes 0, but that 0 still goes through the
						// adjustment call with pos 1.
						fAtkVal = 0;
					}
				}
				

				//効果値修正
				fAtkVal = StagePlayerManager.GetInstance().AffectPlayerAttackPowerSkills(
					fAtkVal,
					mIdx,
					pos,
					false
					);

				fAtkSum += fAtkVal;
			}
		}
		//ダメージ対象の項目を指定する
		uIdx = 0;

		//倍率補正
		nTargetVal = (int)System.Math.Round( fAtkSum * asd.args[0] / 100f );
		
		//効果対象の属性を調整
		defSideUIdx = asd.args[1] - 1;
		
		
		ret = SkillExecutorManager.GetInstance().PlayerUnitAttacksEnemies_SpendSkill(
			unitIdx,
			uIdx,
			nTargetVal,
			defSideUIdx,
			false,	//斬撃データかどうか
			1,
			asd.effName,
			Finish,
			-1
			);

		return ret;
	}
}
