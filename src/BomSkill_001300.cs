/*
 * Damages enemies along a line through the bomb marker, with reach from argument 0 plus the unit's
 * passive bomb-range bonus and damage equal to bomb power times both multipliers.
 * BombDamageToEnemy performs the walk and both passes and calls Finish.
 */
using UnityEngine;

/// <summary>
/// ボムスキル効果クラス：縦方向に射程分　ボム攻撃力×倍率の属性ダメージ
/// </summary>
public class BomSkill_001300 : BomSkillBase
{
	public BomSkill_001300(int[] args, BomSkillEventClass events)
		:base(args, events)
	{}

	public override int ID {
		get { return 13; }
	}
	public override void InvocationSkill (BomSkillManager.BombSkillMarker bombSkill, float sBombMul, ExecType execType, Handler Finish)
	{
		StagePlayerMonsterManager.MonsterStatus.UnitParam unitParam = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(bombSkill.unitIdx).mainParam;
		BombInfo info = GetBombInfo();

        // Only nBombRangeUp is taken from the passive-skill result; for example argument 0 of 3
        // plus a bonus of 1 gives range 4.
        SkillAffectResult.SkillResult skillUpResult = AbstractManager<PlayerPassiveSkillManager>.GetInstance().
              GetPlayerPassiveSkillMul(bombSkill.unitIdx, 0, delegate {
                  });
        info.range += skillUpResult.nBombRangeUp;		// ボム射程の増分
		
		int dmg = unitParam.bombpow;
		dmg = ( int )( dmg * info.bombMul * sBombMul );
		
		BomSkillManager.GetInstance().BombDamageToEnemy(bombSkill, info.bCheckDirs, info.range, dmg, info.attr, execType, Finish);
	}

	public override BombInfo GetBombInfo ()
	{
		BombInfo info = new BombInfo();
		
		int range = mIntegerArgs[0];
		float bombMul = (float)(mIntegerArgs[1] / 100.0f);
		int attr = mIntegerArgs[2] - 1;
		
		// Only the fifth of the seven direction flags is set.
		info.bCheckDirs = new bool[] { false, false, false, false, true, false, false };
		info.range = range;
		info.bombMul = bombMul;
		info.attr = attr;
		
		return info;
	}
}
