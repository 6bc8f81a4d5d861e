/// <summary>
/// Returns an effective result whose mhpMul is 1 plus the first skill parameter over 100, so a
/// parameter of 20 gives 1.2 and 0 leaves 1.0.
/// </summary>
public class PlayerPassiveSkill_001001 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001001(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.HpMul; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 0;

        skillResult.bEffective = true;
        skillResult.mhpMul = 1.0f + ppsi.param[paramIdx] / 100f;

        return skillResult;
    }
}
