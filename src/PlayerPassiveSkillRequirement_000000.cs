/// <summary>
/// Requirement whose ID is None; it overrides no check, so each hook returns the base false.
/// </summary>
public class PlayerPassiveSkillRequirement_000000 : PlayerPassiveSkillRequirementBase
{
    public PlayerPassiveSkillRequirement_000000(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.None; }
    }

}
