/*
 * Registers two timed skills from one activation: kind 54 first, then the skill's own kind_id.
 * Both use args[0] turns, CountTiming.A and the same args. Before registering, the coroutine plays
 * asd.effName on every party member and waits until all the callbacks have run. GetSkillMul for
 * the skill's own kind sets recMul from param[2] as a fraction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlayerActiveSkill_033 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_033(PlayerActiveSkillEventClass events ) : base( events )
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

        // No default is substituted, so a null or empty name is passed unchanged to every effect
        // call.
        string	effName = asd.effName;


        int	nCnt = 0;
        for ( int uIdx = 0; uIdx < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ )
        {
            StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( uIdx );
            // Every member adds one, so nCnt equals the party size until the callbacks count it
            // down.
            nCnt ++;
            //	[エフェクト生成]->[回復オーバー時の処理]
            AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, () => { nCnt --; } );
        }
        //	エフェクト消滅待ち
        while ( nCnt > 0 )
        {
            yield return	0;
        }

        int	nTurnCount = asd.args[0];	//	1ターン前に属性ドロップ変化をしたいので、順番を逆にして登録
        // 54 is a literal kind id; both registrations share nTurnCount and args, so both last the
        // same number of turns.
        int	kind_id = 54;//高倍率属性ドロップ化スキルを1ターン前に発動させる
        AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );


        kind_id = asd.kind_id;//アタックゲージ爆速化スキルを本番で発動させる
        AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );

        Finish();
        //	終了
    }
}

//
//	効果：回復倍率変化
//	@effect	回復力の倍率を割合で設定する
//
public partial class PlayerActiveSkill_033
{
    //	SkillAffectResult	設定
    public override SkillAffectResult.SkillResult	GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi )
    {
        SkillAffectResult.	SkillResult	result = new SkillAffectResult.SkillResult();

        result.bEffective = true;
        int	param_no = 2;
        // recMul is param[2] as a plain fraction, not 1 plus it: 150 gives 1.5 and 50 gives 0.5.
        result.recMul = pasi.param[ param_no ] / 100.0f;

        return	result;
    }
}
