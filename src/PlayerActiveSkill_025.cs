/*
 * Activates only when ChangeDrop_PickupFromDrops returns at least one drop index for attribute
 * args[0] - 1. To execute, it passes that list to DestroyDropAttr_ExecSkill. ExecSkill repeats the
 * pickup rather than reusing the check's result, so it sees the board as it stands when the skill
 * executes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerActiveSkill_025 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_025(PlayerActiveSkillEventClass events ) : base( events )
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
        // args[0] is one-based; subtracting 1 gives the attribute index, so 1 becomes 0.
        int	c_attr = args[0] - 1;
        List<int>	ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops( c_attr, false );
        if ( ret.Count == 0 )
        {
            bRet = false;
        }
        return	bRet;
    }
    //	スキル発動
    public		override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
    {
        bool	bRet = true;

        int	c_attr = asd.args[0] - 1;
        List<int>	ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops( c_attr, false );
        if ( ret.Count > 0 )
        {
            bRet = AbstractManager<SkillExecutorManager>.GetInstance().DestroyDropAttr_ExecSkill( ret, asd.effName, Finish, false );
        }
        else
        {
            // With nothing picked, ExecSkill returns false without calling
            // DestroyDropAttr_ExecSkill, and Finish is not handed anywhere.
            bRet = false;
        }

        return	bRet;
    }
}
