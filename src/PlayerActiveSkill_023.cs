/*
 * Plays an effect on every party member and then registers a timed skill whose GetSkillMul rejects
 * one health status. The coroutine counts one effect per member and waits until every completion
 * callback has fired. It then registers args[0] turns with CountTiming.B and calls Finish.
 * Activation is never blocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlayerActiveSkill_023 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_023(PlayerActiveSkillEventClass events ) : base( events )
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
            effName = "eff072";
        }

        int	nCnt = 0;
        for ( int uIdx = 0; uIdx < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ )
        {
            StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster( uIdx );
            // Every member gets an effect with no condition, so nCnt reaches the party size and
            // the wait below lasts until the callbacks bring it back to zero.
            nCnt ++;
            //	[エフェクト生成]->[回復オーバー時の処理]
            AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, () => { nCnt --; } );
        }
        //	エフェクト消滅待ち
        while ( nCnt > 0 )
        {
            yield return	0;
        }

        int	kind_id = asd.kind_id;
        int	nTurnCount = asd.args[0];
        // Uses CountTiming.B, whereas every other timed skill in this set registers with
        // CountTiming.A.
        AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.B );

        Finish();
        //	終了
    }
}

//
//	状態異常回復及び予防
//	@effect	総状態異常を回復
//
public partial class PlayerActiveSkill_023
{
    //	SkillAffectResult	設定
    public override SkillAffectResult.SkillResult	GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi )
    {
        SkillAffectResult.	SkillResult	result = new SkillAffectResult.SkillResult();

        // Reads index 1; index 0 of the args is what ExecSkillCoroutine uses as the turn count.
        int	ailmentStoneId = pasi.param[ 1 ];
        StagePlayerMonsterManager.HealthStatusKind	hsKind = AbstractManager<StagePlayerMonsterManager>.GetInstance().ConvertStoneTypeToPlayerHealthStatus( (DropFactory.StoneType)ailmentStoneId	);

        result.bEffective = true;
        // One bit per HealthStatusKind value: a kind whose int value is 3 gives 1 << 3 = 8.
        result.aRejectStatusBits = ( 1 << (int)hsKind );

        return	result;
    }
}
