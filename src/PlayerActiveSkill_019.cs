/*
 * Raises the attack multiplier for player units whose attack type matches a configured value, as a
 * timed active skill. ExecSkill only schedules ExecSkillCoroutine on the skill executor and
 * returns true at once. The coroutine plays an effect on every matching unit and waits until all
 * of those effects report back. It then registers the skill for args[0] turns with CountTiming.A
 * and calls Finish. While the skill is registered, GetSkillMul turns param[2] into an attack
 * multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlayerActiveSkill_019 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_019(PlayerActiveSkillEventClass events ) : base( events )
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
        // Always true: none of the listed parameters are checked, so this skill never blocks its
        // own activation.
        bool bRet = true;
        //	param1 : 占有率
        //	param2 : ATK属性タイプ(属性と無属性)
        //	param3 : 威力増加率

        return	bRet;
    }
    //	スキル発動
    public		override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
    {
        bool	bRet = true;
        //	param1 : 占有率
        //	param2 : ATK属性タイプ(属性と無属性)
        //	param3 : 威力増加率

        AbstractManager<SkillExecutorManager>.GetInstance().StartCoroutine( ExecSkillCoroutine( unitIdx, asd, Finish ) );
        // Returns true as soon as the coroutine is scheduled; Finish is called later by the
        // coroutine, not here.
        return	bRet;
    }
    IEnumerator	ExecSkillCoroutine( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
    {
        // Yields one frame before any work, so none of the coroutine body runs inside the
        // ExecSkill call itself.
        yield return	0;

        string	effName = asd.effName;
        int	param2_no = 1;
        // args[1] is the attack type that units must match, and it also picks the default effect.
        int	atkTypeNo = asd.args[param2_no];

        // A null or empty effect name falls back to one chosen by attack type; a type other than
        // 1, 2 or 3 leaves the name as it was.
        if ( effName == null || effName.Length == 0 )
        {
            switch ( atkTypeNo )
            {
                case	1:	effName = "eff041";	break;
                case	2:	effName = "eff042";	break;
                case	3:	effName = "eff043";	break;
            }
        }

        // nCnt counts effects still playing: it goes up once per matching unit and down in each
        // effect's completion callback.
        int	nCnt = 0;
        // A unit matches when baseStatus.AttackType equals args[1]; for example, with args[1] = 2
        // only units whose AttackType is 2 get an effect.
        for ( int uIdx = 0; uIdx < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ )
        {
            //	ユニットステータス取得
            StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( uIdx );
            //	属性と無属性の判定
            if ( atkTypeNo == pUnit.m_statusInfo.MainInfo.baseStatus.AttackType )
            {
                nCnt ++;

                //	[エフェクト生成]->[回復オーバー時の処理]
                AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, () => { nCnt --; } );
            }
        }
        //	エフェクト消滅待ち
        while ( nCnt > 0 )
        {
            // Polls once per frame until every callback has run; if no unit matched, nCnt is
            // already 0 and there is no wait.
            yield return	0;
        }

        int	kind_id = asd.kind_id;
        int[]	param = asd.args;
        // The whole args array is stored as the skill's parameters, and args[0] is also passed on
        // as the turn count.
        int	nTurnCount = asd.args[0];	//	この処理でDictionaryに保存するのはtrun count
        AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, param, nTurnCount, PlayerActiveSkillManager.CountTiming.A );

        // Finish runs only after registration, so the buff is already in place when the caller is
        // told the skill has ended.
        Finish();
        //	終了
    }

}

//
//	威力増加状態
//	@effect	威力増加状態
//
public partial class PlayerActiveSkill_019
{
    //	SkillAffectResult	設定
    public override SkillAffectResult.SkillResult	GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi )
    {
        SkillAffectResult.	SkillResult	result = new SkillAffectResult.SkillResult();

        int		param3_no = 2;
        // param[2] is a percentage: 30 gives damageDT 0.3 and atkMul 1.3, 0 gives 1.0, and a
        // negative value lowers the multiplier.
        float	damageDT = pasi.param[ param3_no ] / 100.0f;
        result.bEffective = true;
        result.atkMul = ( 1.0f + damageDT );

        return	result;
    }

}
