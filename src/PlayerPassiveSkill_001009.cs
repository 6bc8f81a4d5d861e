/// <summary>
/// Copies the first parameter, unscaled, into startSkillTurn of an effective result, so a parameter
/// of 3 sets it to 3. There is no division by 100 as in the multiplier skills.
/// </summary>
public class PlayerPassiveSkill_001009 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001009(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.StartSkillCharge; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();

        int paramIdx = 0;

        skillResult.bEffective = true;

        skillResult.startSkillTurn = ppsi.param[paramIdx];

        return skillResult;
    }
}
