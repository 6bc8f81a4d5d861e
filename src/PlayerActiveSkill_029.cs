/*
 * Adds a drop-rate change for a chosen attribute, as a timed skill. CheckSkillEnable converts
 * args[1] - 1 to a drop color and asks StageDropManager whether that color is enabled. When no
 * effect name is given, the coroutine picks one by that attribute. It then waits for one
 * player-level effect, registers args[0] turns with CountTiming.A and calls Finish. GetSkillMul
 * adds a PlayerStoneRateChange for the casting unit that carries the attribute and the rate from
 * param[2].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlayerActiveSkill_029 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_029(PlayerActiveSkillEventClass events ) : base( events )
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

        int	param2_no = 1;
        // args[1] is one-based: 1 becomes attribute 0, and the coroutine and GetSkillMul apply the
        // same conversion.
        int	e_attr = args[param2_no] - 1;
        bRet = AbstractManager<StageDropManager>.GetInstance().CheckEnableDropColor( AbstractManager<StagePlayerManager>.GetInstance().ConvertAttributeToDropColor( e_attr ) );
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
            int	e_attr = asd.args[1] - 1;
            // Attributes 0 to 4 map to default effects; any other value leaves effName as it was
            // given.
            switch ( e_attr )
            {
                case 0: effName = "eff048"; break;
                case 1: effName = "eff049"; break;
                case 2: effName = "eff050"; break;
                case 3: effName = "eff051"; break;
                case 4: effName = "eff052"; break;
            }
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
//	効果：属性ドロップの占有率変化効果
//	@effect	任意のドロップの占有率を変化させ、生成するドロップの種類を変化させる
//
public partial class PlayerActiveSkill_029
{
    //	SkillAffectResult	設定
    public override SkillAffectResult.SkillResult	GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi )
    {
        SkillAffectResult.	SkillResult	result = new SkillAffectResult.SkillResult();

        int	param2_no = 1;
        int	param3_no = 2;
        result.bEffective = true;
        int	suAftAttr = pasi.param[ param2_no ] - 1;
        // param[2] is passed through as an int without conversion: 30 stays 30, unlike the /100
        // fractions in the other GetSkillMul overrides.
        int	suChangeRate = pasi.param[ param3_no ];
        // The party index is looked up from pasi.unitID each time GetSkillMul runs, rather than
        // being stored at registration.
        int	unitIdx = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnitIndexByUnitID( pasi.unitID );
        SkillAffectResult.	PlayerStoneRateChange stoneRateChange = new SkillAffectResult.	PlayerStoneRateChange( unitIdx, suAftAttr, suChangeRate );
        // Each call adds to the list of a freshly created result, so every call returns exactly
        // one change.
        result.stoneRateChanges.Add( stoneRateChange );

        return	result;
    }
}
