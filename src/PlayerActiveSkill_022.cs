/*
 * Runs PlayerUnitsExchange_CalcSkill for the casting unit, passing the effect name and Finish, and
 * returns that call's result.
 */
using UnityEngine;

public class PlayerActiveSkill_022 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_022(PlayerActiveSkillEventClass events ) : base( events )
    {

    }
    public		override int ID
    {
        get
        {
            return	0;
        }
    }
    //	スキル発動可能
    public		override bool CheckSkillEnable( int unitIdx, int[] args )
    {
        bool bRet = true;

        // Activation is refused only when unitIdx is the index of the current attack unit; any
        // other unit may use it.
        if ( unitIdx == AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().m_unitIdx )
        {
            bRet = false;
        }
        return	bRet;
    }

    //	スキル発動
    public		override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
    {
        bool	bRet = false;
        bRet = AbstractManager<SkillExecutorManager>.GetInstance().PlayerUnitsExchange_CalcSkill( unitIdx, asd.effName, Finish, false );
        return	bRet;
    }
}
