/*
 * Works on one health status, which it derives from a drop stone type, by spending that status's
 * remaining turns. args[0] is converted to a HealthStatusKind. For Paralyze the whole party is
 * considered; for any other kind only the casting unit is. CheckSkillEnable allows the skill only
 * if at least one of the considered units has that status. The coroutine plays an effect on each
 * affected unit and waits for all of them. It then calls HealthStatusProcessTurn up to args[1]
 * times per unit while the status remains, and finally calls Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_021 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_021(PlayerActiveSkillEventClass events ) : base( events )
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
        // Starts false and is OR-ed per unit, so one unit with the status is enough; on the
        // Paralyze path an empty party leaves it false.
        bool bRet = false;
        int	ailmentStoneId = args[0];
        StagePlayerMonsterManager.HealthStatusKind	hsKind = AbstractManager<StagePlayerMonsterManager>.GetInstance().ConvertStoneTypeToPlayerHealthStatus( (DropFactory.StoneType)ailmentStoneId	);
        //	param1 : 状態異常ドロップID

        if ( hsKind == StagePlayerMonsterManager.HealthStatusKind.Paralyze )
        {
            // Paralyze is checked on every party member, while any other kind is checked only on
            // unitIdx.
            for ( int uIdx = 0; uIdx < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ )
            {
                StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster( uIdx );
                bRet |= pUnit.HealthStatusCheck( hsKind, true );
            }
        }
        else
        {
            int uIdx = unitIdx;
            StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster( uIdx );
            bRet |= pUnit.HealthStatusCheck( hsKind, true );
        }

        return	bRet;
    }
    //	スキル発動
    public		override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
    {
        bool	bRet = true;
        //	param1 : 状態異常ドロップID
        //	param2 : 固定発動ターン

        AbstractManager<SkillExecutorManager>.GetInstance().StartCoroutine( ExecSkillCoroutine( unitIdx, asd, Finish ) );
        // Returns true at once even if the coroutine later finds no affected unit; Finish is still
        // called at the end of the coroutine.
        return	bRet;
    }
    IEnumerator	ExecSkillCoroutine( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
    {
        yield return	0;

        int	param_no = 0;
        // Uses the same args[0] conversion as CheckSkillEnable, so both pick the same status kind
        // and the same set of units.
        int	hsKindId = asd.args[param_no];
        StagePlayerMonsterManager.HealthStatusKind	hsKind = AbstractManager<StagePlayerMonsterManager>.GetInstance().ConvertStoneTypeToPlayerHealthStatus( (DropFactory.StoneType)hsKindId	);

        string	effName = asd.effName;
        // A null or empty name falls back to a fixed default effect.
        if ( effName == null || effName.Length == 0 )
        {
            effName = "eff022";	//	healing
        }

        // Only units that currently hold the status get an effect and add to nCnt; with none, the
        // wait below ends at once.
        int	nCnt = 0;
        if ( hsKind == StagePlayerMonsterManager.HealthStatusKind.Paralyze )
        {
            for ( int uIdx = 0; uIdx < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ )
            {
                StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( uIdx );
                if ( pUnit.HealthStatusCheck( hsKind, true ) )
                {
                    nCnt ++;

                    //	[エフェクト生成]->[回復オーバー時の処理]
                    AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, () => { nCnt --; } );
                }
            }
        }
        else
        {
            int uIdx = unitIdx;
            StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster( uIdx );
            if ( pUnit.HealthStatusCheck( hsKind, true ) )
            {
                nCnt ++;

                //	[エフェクト生成]->[回復オーバー時の処理]
                AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, () => { nCnt --; } );
            }
        }
        //	エフェクト消滅待ち
        while ( nCnt > 0 )
        {
            yield return	0;
        }

        // args[1] is how many turns to spend; a value of 0 or less skips the loops below entirely.
        int	nTurnCount = asd.args[1];

        if ( hsKind == StagePlayerMonsterManager.HealthStatusKind.Paralyze )
        {
            for ( int uIdx = 0; uIdx < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ )
            {
                StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( uIdx );
                // The status is rechecked before each turn: with args[1] = 3,
                // HealthStatusProcessTurn runs up to three times and stops once HealthStatusCheck
                // returns false.
                for ( int c = 0; c < nTurnCount; c++ )
                {
                    //	状態異常を保有している場合、ターンを消化する
                    if ( pUnit.HealthStatusCheck( hsKind, true ) )
                    {
                        pUnit.HealthStatusProcessTurn( hsKind );
                    }
                }
            }
        }
        else
        {
            int uIdx = unitIdx;
            StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster( uIdx );
            for ( int c = 0; c < nTurnCount; c++ )
            {
                //	状態異常を保有している場合、ターンを消化する
                if ( pUnit.HealthStatusCheck( hsKind, true ) )
                {
                    pUnit.HealthStatusProcessTurn( hsKind );
                }
            }
        }

        // Finish is called after turn processing whether or not any unit had the status.
        Finish();
        //	終了
    }
}
