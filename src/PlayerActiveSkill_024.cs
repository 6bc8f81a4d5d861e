/*
 * Marks weak points on enemies as a timed skill. CheckSkillEnable refuses when any party slot
 * already reports bEnemyWeakPointAll through GetPlayerActiveSkillMul; otherwise it defers to
 * SetWeakPointAllForAllEnemies(true). The coroutine plays an effect on each living enemy whose
 * weak point is enabled and waits for those effects. It then registers args[0] turns with
 * CountTiming.A and calls Finish. GetSkillMul reports bEnemyWeakPointAll, which is the flag the
 * stacking check finds on later uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlayerActiveSkill_024 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_024(PlayerActiveSkillEventClass events ) : base( events )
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

        // Stacking check: if any unit's combined active-skill result already has
        // bEnemyWeakPointAll set, this skill cannot be used.
        if ( bRet )
        {
            for ( int uIdx = 0; uIdx < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ )
            {
                // The second argument 0 and the empty callback are passed as they stand; only
                // bEnemyWeakPointAll is read from the result.
                SkillAffectResult.	SkillResult	result = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMul( uIdx, 0, () => { return; } );
                if ( result.bEnemyWeakPointAll )
                {
                    bRet = false;
                    // One unit with the flag is enough, so the loop stops early.
                    break;
                }
            }
        }

        if ( bRet )
        {
            // This runs only once the stacking check passes and only checks (bCheckOnly): the weak
            // points are set when the skill registers; its result decides whether the skill can be used.
            bRet = AbstractManager<WavEnemyManager>.GetInstance().SetWeakPointAllForAllEnemies( true );
        }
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
            effName = "eff046";
        }

        // Only enemies that are alive and have their weak point enabled get an effect and raise
        // nCnt; if none qualify, the wait below ends at once.
        int	nCnt = 0;
        for ( int eIdx = 0; eIdx < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount(); eIdx ++ )
        {
            WavEnemyManager.EnemyStatus	enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx( eIdx );
            if ( enemy.IsDead() == false && enemy.IsWeakPointEnable() == true )
            {
                nCnt ++;
                //	[エフェクト生成]->[回復オーバー時の処理]
                AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtEnemy( enemy, effName, () => { nCnt --; } );
            }
        }
        //	エフェクト消滅待ち
        while ( nCnt > 0 )
        {
            yield return	0;
        }

        int	kind_id = asd.kind_id;
        int	nTurnCount = asd.args[0];
        // Registration happens only after the effects finish; GetSkillMul then supplies
        // bEnemyWeakPointAll for the registered turns.
        AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );

        Finish();
        //	終了
    }
}

//
//	効果：敵弱点化
//	@effect	敵を弱点化する
//
//	自分が敵を弱点化できる状態かチェック
//
public partial class PlayerActiveSkill_024
{
    //	SkillAffectResult	設定
    public override SkillAffectResult.SkillResult	GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi )
    {
        // Reads no parameters, so the result is the same for every registration.
        return	new SkillAffectResult.	SkillResult() { bEffective = true, bEnemyWeakPointAll = true };
    }
}
