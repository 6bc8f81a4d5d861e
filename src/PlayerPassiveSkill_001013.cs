/// <summary>
/// Reports FeverModeTwoAtkMul and returns an effective result with atkMul set to 1 plus param[0]
/// over 100, so 50 gives 1.5. No fever check happens in this method.
/// </summary>
public class PlayerPassiveSkill_001013 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001013(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.FeverModeTwoAtkMul; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 0;

        skillResult.bEffective = true;
        skillResult.atkMul = 1.0f + ppsi.param[paramIdx] / 100f;

        return skillResult;
    }
}
