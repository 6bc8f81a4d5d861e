/*
 * Registers a one-turn skill whose GetSkillMul sets recRatioByDamage from param[0] as a fraction.
 * The coroutine plays one player-level effect and waits until its callback clears bWait. It then
 * registers with CountTiming.A and calls Finish. Activation is never blocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlayerActiveSkill_026 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_026(PlayerActiveSkillEventClass events ) : base( events )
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
            effName = "eff060";
        }

        // bWait is cleared by the effect's completion callback, and the loop below polls it once
        // per frame; if the callback never runs, Finish is never reached.
        bool	bWait = true;
        AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayer( effName, () => { bWait = false; } );
        while ( bWait )
        {
            yield return	0;
        }

        int	kind_id = asd.kind_id;
        // Unlike the sibling skills, args[0] is not used as a turn count here; it is read only by
        // GetSkillMul.
        int	nTurnCount = 1;	//	このスキルは、latent(潜在能力)で効果が決まるのでターン数は無視
        AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );

        Finish();
        //	終了
    }
}

//
//	効果：リーダースキル回復割合増加
//	@effect	割合で増減した数の回復
//
public partial class PlayerActiveSkill_026
{
    //	SkillAffectResult	設定
    public override SkillAffectResult.SkillResult	GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi )
    {
        SkillAffectResult.	SkillResult	result = new SkillAffectResult.SkillResult();

        int	param_no = 0;
        result.bEffective = true;
        // Converts a percentage to a fraction: param[0] = 25 gives 0.25, because dividing by
        // 100.0f is float division rather than integer division.
        result.recRatioByDamage = pasi.param[param_no] / 100.0f;

        return	result;
    }
}
