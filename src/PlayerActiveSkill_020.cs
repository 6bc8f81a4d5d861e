/*
 * Activates with no precondition, since CheckSkillEnable always returns true. ExecSkill passes the
 * effect name and Finish to SkillExecutorManager.ChangeDropRandom_ExecSkill and returns whatever
 * that call returns.
 */
using UnityEngine;

public class PlayerActiveSkill_020 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_020(PlayerActiveSkillEventClass events ) : base( events )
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
        return	bRet;
    }
    //	スキル発動
    public		override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
    {
        bool	bRet = true;
        bRet = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropRandom_ExecSkill( asd.effName, Finish, false );
        return	bRet;
    }
}
