/// <summary>
/// Returns an effective result whose damageReduceMul is 1 minus the second parameter over 100, so
/// 25 gives 0.75 and 100 gives 0. param[0] is not read.
/// </summary>
public class PlayerPassiveSkill_001012 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001012(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.ReceiveDamageReduceMul; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 1;

        skillResult.bEffective = true;

        skillResult.damageReduceMul = 1.0f - (ppsi.param[paramIdx] / 100f);

        return skillResult;
    }
}
