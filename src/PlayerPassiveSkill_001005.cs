/// <summary>
/// Like the first-parameter HP version, but reading param[1]: the effective result's mhpMul is 1
/// plus that value over 100, so 25 gives 1.25. param must hold two entries.
/// </summary>
public class PlayerPassiveSkill_001005 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001005(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.HpMul2; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 1;

        skillResult.bEffective = true;
        skillResult.mhpMul = 1.0f + ppsi.param[paramIdx] / 100f;

        return skillResult;
    }
}
