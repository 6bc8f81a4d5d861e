using UnityEngine;

/// <summary>
/// ボムスキル効果クラス：ユニットのボム攻撃力×倍率分回復
/// </summary>
public class BomSkill_001100 : BomSkillBase
{
	public BomSkill_001100(int[] args, BomSkillEventClass events)
		:base(args, events)
	{}

	public override int ID {
		get { return 11; }
	}
	public override void InvocationSkill (BomSkillManager.BombSkillMarker bombSkill, float sBombMul, ExecType execType, Handler Finish)
	{
		StagePlayerMonsterManager.MonsterStatus.UnitParam unitParam = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(bombSkill.unitIdx).mainParam;

		// Arg 0 is a percentage of bombpow; 200 with bombpow 50 heals 100.
		float pow = (float)(mIntegerArgs[0] / 100.0f);

		int hp = unitParam.bombpow;
		hp = (int)(hp * pow);

		// Healing happens only in the Effect pass, and Finish is left to the recovery effect; a
		// DamageCalc-only call heals nothing and calls Finish at once.
		if( (execType & ExecType.Effect) != 0 )
		{
			AbstractManager<StagePlayerManager>.GetInstance().AddHP(hp);
			AbstractManager<StagePlayerManager>.GetInstance().StartPlayerRecoverEffect(Finish);
		}
		else
		{
			Finish();
		}
	}
}
