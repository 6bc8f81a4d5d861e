/// <summary>
/// Marks the result effective, then turns param[0] into a StoneType and then into a health-status
/// kind. That kind's int value indexes pRejectStatusRatios, and that slot receives param[1] over
/// 100, so 50 gives 0.5. Only that one slot is written; the others keep whatever the new result
/// holds.
/// </summary>
public class PlayerPassiveSkill_001011 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_001011(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.RejectStatusRatioBomb; }
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
        skillResult.bEffective = true;

        int paramIdx;

        StagePlayerMonsterManager.HealthStatusKind healthKind =
            AbstractManager<StagePlayerMonsterManager>.GetInstance().
                ConvertStoneTypeToPlayerHealthStatus((DropFactory.StoneType)ppsi.param[0]);

        paramIdx = (int)healthKind;
        skillResult.pRejectStatusRatios[paramIdx] = ppsi.param[1] / 100f;

        return skillResult;
    }
}
