/*
 * Bomb skill 6 follows the same flow as skill 1. GetBombInfo reads range, percent multiplier and
 * one-based attribute from the arguments. InvocationSkill adds the passive range bonus and the
 * scaled bomb power before calling the bomb skill manager.
 */
using UnityEngine;

public class BomSkill_000600 : BomSkillBase
{
	public BomSkill_000600( int[] args, BomSkillEventClass events ) : base( args, events )
	{
	}
	
	public override int ID
	{
		get{ return 6; }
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

		// The passive bonus is added to the range from GetBombInfo: range 2 with nBombRangeUp 1
		// searches range 3.
		bInfo.range = bInfo.range + skillAff.nBombRangeUp;

		int	pow = mUnitMainParam.bombpow;
		pow = (int)(pow * bInfo.bombMul * sBombMul);
		
		BomSkillManager.GetInstance().BombDamageToEnemy( bombSkill, bInfo.bCheckDirs, bInfo.range, pow, bInfo.attr, execType, Finish );
	}
	
	public override BombInfo GetBombInfo()
	{
		BomSkillBase.BombInfo	binfo = new BomSkillBase.BombInfo();
		
		int	range 			= mIntegerArgs[0];
		float bombMul 		= mIntegerArgs[1] / 100.0f;
		// Argument 1 is a percentage, so 120 gives a 1.2 multiplier.
		int	attr 			= mIntegerArgs[2] - 1;
		
		// Direction slots 1, 2, 5 and 6 are checked.
		binfo.bCheckDirs = new bool[]
		{
			false, true, true, false, false, true, true
		};
		binfo.range = range;
		binfo.bombMul = bombMul;
		binfo.attr = attr;
		
		return binfo;
	}
}
