/*
 * Registers a timed skill whose GetSkillMul sets recRatioAtPre from param[1] as a fraction. The
 * coroutine plays one player-level effect and waits for its callback. It then registers args[0]
 * turns with CountTiming.A and calls Finish. Activation is never blocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlayerActiveSkill_030 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_030(PlayerActiveSkillEventClass events ) : base( events )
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

        AbstractManager<SkillExecutorManager>.GetInstance().StartCoroutine( ExecSkillCoroutine( unitIdx, asd, Finish ) );
        return	bRet;
    }
    IEnumerator	ExecSkillCoroutine( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
    {
        yield return	0;

        string	effName = asd.effName;
        if ( effName == null || effName.Length == 0 )
        {
            effName = "eff053";
        }

        // The callback only clears bWait; the polling loop below is what holds registration back
        // until the effect has ended.
        bool	bWait = true;
        AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayer( effName, () => { bWait = false; } );
        while ( bWait )
        {
            yield return	0;
        }

        int	kind_id = asd.kind_id;
        // args[0] sets how long the skill stays registered, and args[1] is the value GetSkillMul
        // reads.
        int	nTurnCount = asd.args[0];
        AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );

        Finish();
        //	終了
    }
}

//
//	効果：継続回復割合増加
//	@effect	継続回復割合増加を割合で増加させる
//
public partial class PlayerActiveSkill_030
{
    //	SkillAffectResult	設定
    public override SkillAffectResult.SkillResult	GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi )
    {
        SkillAffectResult.	SkillResult	result = new SkillAffectResult.SkillResult();

        int	param_no = 1;
        result.bEffective = true;
        // Percentage to fraction: param[1] = 15 gives 0.15, and 0 gives 0.
        result.recRatioAtPre = pasi.param[ param_no ] / 100.0f;

        return	result;
    }

}
