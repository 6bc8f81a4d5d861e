/// <summary>
/// Adds the GP amount in args[0] through PlayerUnitAddGpPoint_CalcSkill, and is offered only while
/// StagePlayerManager does not report GP at its maximum.
/// </summary>
public class PlayerActiveSkill_039 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_039(PlayerActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get { return 0; }
    }

    public override bool CheckSkillEnable(int unitIdx, int[] args)
    {
        bool bResult = true;

        if (StagePlayerManager.GetInstance().IsGppMax())
        {
            bResult = false;
        }

        return bResult;
    }

    public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        bool bResult = true;

        int e_unitIndex = 0;

        int e_gpPoint;
        // The value goes through a float before the int cast, and a whole number such as 30 comes
        // out unchanged.
        float arg0 = asd.args[0];
        e_gpPoint = (int)arg0;

        bResult = SkillExecutorManager.GetInstance().PlayerUnitAddGpPoint_CalcSkill(unitIdx, e_unitIndex, e_gpPoint, 1, asd.effName,
                                                                                    Finish);

        return bResult;
    }
}
