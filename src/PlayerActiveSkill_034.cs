/*
 * Registers a timed skill whose GetSkillMul adds a recovery value taken from the casting unit's
 * rec stat. The coroutine plays one player-level effect and waits for its callback. It then
 * registers args[0] turns with CountTiming.A and calls Finish. Activation is never blocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlayerActiveSkill_034 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_034(PlayerActiveSkillEventClass events ) : base( events )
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
            // Uses the same default effect name as PlayerActiveSkill_030.
            effName = "eff053";
        }

        bool	bWait = true;
        AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayer( effName, () => { bWait = false; } );
        while ( bWait )
        {
            yield return	0;
        }

        int	kind_id = asd.kind_id;
        int	nTurnCount = asd.args[0];
        AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );

        Finish();
        //	終了
    }
}

//
//	効果：継続回復割合増加(パーティHPによる加算)
//	@effect	継続回復割合増加をパーティのHP(人間)分を加算する
//		継続Recを発動+HP*係数
//
public partial class PlayerActiveSkill_034
{
    //	SkillAffectResult	設定
    public override SkillAffectResult.SkillResult	GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi )
    {
        SkillAffectResult.	SkillResult	result = new SkillAffectResult.SkillResult();

        int	param_no = 1;

        result.bEffective = true;
        float	ratio = pasi.param[ param_no ] / 100.0f;
        // The unit is looked up by pasi.unitID whenever GetSkillMul runs, so the rec used is its
        // value at that moment, not at activation.
        StagePlayerMonsterManager.	MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonsterByUnitID( pasi.unitID );
        // For example, rec 400 with param[1] = 25 gives a ratio of 0.25 and a recValAtPre of
        // 100.0, and the value is kept as a float.
        float	addRec = pUnit.mainParam.rec * ratio;
        result.recValAtPre = addRec;

        return	result;
    }

}
