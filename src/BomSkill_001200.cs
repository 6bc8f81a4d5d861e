/*
 * Damages enemies along a line through the bomb marker, with reach set by argument 0 plus the
 * unit's passive bomb-range bonus and damage equal to bomb power times both multipliers. The
 * pattern walk, the passes and Finish are all delegated to BombDamageToEnemy.
 */
using UnityEngine;

/// <summary>
/// ボムスキル効果クラス：横方向に射程分　ボム攻撃力×倍率の属性ダメージ
/// </summary>
public class BomSkill_001200 : BomSkillBase
{
	public BomSkill_001200(int[] args, BomSkillEventClass events)
		:base(args, events)
	{}

	public override int ID {
		get { return 12; }
	}
	public override void InvocationSkill (BomSkillManager.BombSkillMarker bombSkill, float sBombMul, ExecType execType, Handler Finish)
	{
		StagePlayerMonsterManager.MonsterStatus.UnitParam unitParam = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(bombSkill.unitIdx).mainParam;
		
		BombInfo info = GetBombInfo();
		
        // The passive-skill query is used only for its range bonus; its callback does nothing.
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

		// Only the fourth of the seven direction flags is set.
		info.bCheckDirs = new bool[] { false, false, false, true, false,false,false };
		info.range = range;
		info.bombMul = bombMul;
		info.attr = attr;

		return info;
	}
}
