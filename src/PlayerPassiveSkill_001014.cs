/// <summary>
/// Reports FeverModeReMul and returns an effective result with recMul of 1 plus param[0] over 100,
/// so 20 gives 1.2. The fever condition is not tested here.
/// </summary>
public class PlayerPassiveSkill_001014 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001014(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.FeverModeReMul; }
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
