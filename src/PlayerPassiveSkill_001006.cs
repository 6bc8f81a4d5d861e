/// <summary>
/// Sets atkMul on an effective result to 1 plus the second parameter over 100, so a value of 40
/// yields 1.4. The first parameter is ignored, and param must hold two entries.
/// </summary>
public class PlayerPassiveSkill_001006 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001006(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.AtkMul2; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 1;

        skillResult.bEffective = true;
        skillResult.atkMul = 1.0f + ppsi.param[paramIdx] / 100f;

        return skillResult;
    }
}
