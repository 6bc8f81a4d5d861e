/*
 * Bomb skill 1 damages enemies from a marker. GetBombInfo turns the arguments into range, power
 * multiplier, attribute and direction flags. InvocationSkill then adds the unit's passive range
 * bonus and scales its bomb power before handing everything to the bomb skill manager.
 */
using UnityEngine;

public class BomSkill_000100 : BomSkillBase
{
	public BomSkill_000100( int[] args, BomSkillEventClass events ) : base( args, events )
	{
	}
	
	public override int ID
	{
		get{ return 1; }
	}
	
	public override void InvocationSkill( BomSkillManager.BombSkillMarker bombSkill, float sBombMul, ExecType execType, Handler Finish )
	{
		StagePlayerMonsterManager.MonsterStatus.UnitParam	mUnitMainParam = StagePlayerMonsterManager.GetInstance().GetPlayerUnit( bombSkill.unitIdx ).mainParam;
		BombInfo	bInfo = GetBombInfo();
		SkillAffectResult.SkillResult	skillAff = PlayerPassiveSkillManager.GetInstance().GetPlayerPassiveSkillMul(
										bombSkill.unitIdx,
										(int)PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillTypeOne.BombMul,
										delegate () {},
										PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All );

		bInfo.range = bInfo.range + skillAff.nBombRangeUp;

		int	pow = mUnitMainParam.bombpow;
		// The result is truncated toward zero: bombpow 200, argument 150 (bombMul 1.5) and
		// sBombMul 1.0 give 300.
		pow = (int)(pow * bInfo.bombMul * sBombMul);
		
		BomSkillManager.GetInstance().BombDamageToEnemy( bombSkill, bInfo.bCheckDirs, bInfo.range, pow, bInfo.attr, execType, Finish );
	}
	
	public override BombInfo GetBombInfo()
	{
		BomSkillBase.BombInfo	binfo = new BomSkillBase.BombInfo();
		
		int	range 			= mIntegerArgs[0];
		float bombMul 		= mIntegerArgs[1] / 100.0f;
		// The attribute argument is one-based, so 1 becomes 0.
		int	attr 			= mIntegerArgs[2] - 1;
		
		// Only direction slots 3 and 4 are checked.
		binfo.bCheckDirs = new bool[]
		{
			false, false, false, true, true, false, false
		};
		binfo.range = range;
		binfo.bombMul = bombMul;
		binfo.attr = attr;
		
		return binfo;
	}
}
