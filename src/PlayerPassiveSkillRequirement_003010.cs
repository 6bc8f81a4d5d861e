/// <summary>
/// Passes the player-unit check only for the unit this requirement was built for, by comparing the
/// target's status UnitID with m_UnitID; settings and mainsub are not read.
/// </summary>
public class PlayerPassiveSkillRequirement_003010 : PlayerPassiveSkillRequirementBase
{

	public PlayerPassiveSkillRequirement_003010(int unitId, int[] args)
		: base(unitId, args)
	{

	}

	public override int ID
	{
		get { return (int)PassiveSkillRequirementID.UnitMyself; }
	}

	//発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
	{
		bool isSucceed = false;

        if (targetPUnit.m_statusInfo.UnitID == m_UnitID)
		{
			isSucceed = true;
		}

		return isSucceed;
	}
}
