/// <summary>
/// Returns an effective result with bombMul equal to 1 plus the first parameter divided by 100; a
/// parameter of 30 gives 1.3, and 100 doubles it to 2.0.
/// </summary>
public class PlayerPassiveSkill_001004 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001004(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.BombMul; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 0;

        skillResult.bEffective = true;
        skillResult.bombMul = 1.0f + ppsi.param[paramIdx] / 100f;

        return skillResult;
    }
}
