/// <summary>
/// Builds an effective result with bombMul set from the second parameter as 1 plus it over 100; a
/// value of 60 gives 1.6, and param[0] is left unused.
/// </summary>
public class PlayerPassiveSkill_001008 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001008(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.BombMul2; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 1;

        skillResult.bEffective = true;
        skillResult.bombMul = 1.0f + ppsi.param[paramIdx] / 100f;

        return skillResult;
    }
}
