/*
 * Registers a timed skill whose GetSkillMul sets gppMul to 1 plus param[1] percent. The coroutine
 * plays one player-level effect and waits for its callback. It then registers args[0] turns with
 * CountTiming.A and calls Finish. Activation is never blocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlayerActiveSkill_028 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_028(PlayerActiveSkillEventClass events ) : base( events )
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
            effName = "eff044";
        }

        // Polled once per frame until the effect's callback sets it false, so registration waits
        // for the effect to end.
        bool	bWait = true;
        AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayer( effName, () => { bWait = false; } );
        while ( bWait )
        {
            yield return	0;
        }

        int	kind_id = asd.kind_id;
        // args[0] sets the registered turn count, and args[1] is the value GetSkillMul reads
        // later.
        int	nTurnCount = asd.args[0];
        AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );

        Finish();
        //	終了
    }
}

//
//	ゴールドドロップ強化
//	@effect	ゴールドドロップ強化
//
public partial class PlayerActiveSkill_028
{
    //	SkillAffectResult	設定
    public override SkillAffectResult.SkillResult	GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi )
    {
        SkillAffectResult.	SkillResult	result = new SkillAffectResult.SkillResult();

        int	param_no = 1;
        result.bEffective = true;
        // For param[1] = 50 this gives 1 + 50 / 100.0f = 1.5; the float divisor keeps the
        // fraction, and a value of 0 leaves gppMul at 1.
        result.gppMul = 1 + pasi.param[ param_no ] / 100.0f;

        return	result;
    }

}
