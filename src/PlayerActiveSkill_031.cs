/*
 * Lists candidate drops for attribute args[0] - 1 through ChangeDrop_PickupExceptDrops. Activation
 * requires at least one candidate. ExecSkill trims the list at random to at most args[1] entries
 * before passing it to ChangeDropAttr_ExecSkill with that attribute.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerActiveSkill_031 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_031(PlayerActiveSkillEventClass events ) : base( events )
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
        int	c_attr = args[0] - 1;
        List<int>	ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupExceptDrops( c_attr, false );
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
        int	suChg = asd.args[1];
        List<int>	ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupExceptDrops( c_attr, false );
        if ( ret.Count > 0 )
        {
            // Random.Range with int bounds excludes the maximum, so idx is always a valid index.
            // For example, 8 candidates with args[1] = 5 lose 3 at random. If args[1] is 0 or
            // less, the list is emptied, and ChangeDropAttr_ExecSkill is still called.
            while( ret.Count > suChg )
            {
                int idx = Random.Range( 0, ret.Count );
                ret.RemoveAt( idx );
            }
            bRet = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropAttr_ExecSkill( ret, c_attr, asd.effName, Finish, false );
        }
        else
        {
            bRet = false;
        }

        return	bRet;
    }
}
