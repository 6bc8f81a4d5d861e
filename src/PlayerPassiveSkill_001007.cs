/// <summary>
/// Returns an effective result whose recMul comes from param[1] as 1 plus that value over 100, so
/// 20 gives 1.2 while param[0] is not read.
/// </summary>
public class PlayerPassiveSkill_001007 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001007(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.ReMul2; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 1;

        skillResult.bEffective = true;
        skillResult.recMul = 1.0f + ppsi.param[paramIdx] / 100f;

        return skillResult;
    }
}
