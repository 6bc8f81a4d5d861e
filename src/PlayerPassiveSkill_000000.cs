/// <summary>
/// Skill reporting ID None that overrides only its ID beyond the constructor.
/// </summary>
public class PlayerPassiveSkill_000000 : PlayerPassiveSkillBase
{
    public PlayerPassiveSkill_000000(PlayerPassiveSkillEventClass events)
        : base(events)
    {
    }

    public override int ID
    {
        get { return (int)PassiveSkillID.None; }
    }

}
