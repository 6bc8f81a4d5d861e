/// <summary>
/// Produces an effective result whose recMul is 1 plus param[0] over 100, so 10 becomes 1.1. The
/// float division keeps fractions, so 15 gives 1.15.
/// </summary>
public class PlayerPassiveSkill_001003 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001003(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.ReMul; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 0;

        skillResult.bEffective = true;
        skillResult.recMul = 1.0f + ppsi.param[paramIdx] / 100f;

        return skillResult;
    }
}
