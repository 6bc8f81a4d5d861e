/// <summary>
/// Sets recRatio on an effective result to the first parameter over 100 with no 1 added, so 30
/// gives 0.3 rather than the 1.3 a multiplier skill would produce.
/// </summary>
public class PlayerPassiveSkill_001010 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001010(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.RejectStatusRatioRec; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 0;

        skillResult.bEffective = true;

        skillResult.recRatio = ppsi.param[paramIdx] / 100f;

        return skillResult;
    }
}
