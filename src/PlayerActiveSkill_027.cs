/*
 * Deals damage from the casting unit to enemies, with no precondition. The damage is the unit's
 * atk scaled by args[0] percent, then adjusted by AffectPlayerAttackPowerSkills and rounded. The
 * unit's attribute picks the default effect name. Everything is then handed to
 * PlayerUnitAttacksEnemies_SpendSkill, and ExecSkill returns that call's result.
 */
using UnityEngine;

public class PlayerActiveSkill_027 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_027(PlayerActiveSkillEventClass events ) : base( events )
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


        int	atkType = 0/*0:物理 1:魔法*/;
        int	dmg;
        int	atkAttr;
        //プレイヤーユニットのパワーを取得
        StagePlayerMonsterManager.MonsterStatus	pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( unitIdx );
        // For example, atk 1200 with args[0] = 150 gives 1800.0 before the active-skill
        // adjustment.
        float	dmgF = pUnit.mainParam.atk * (float)asd.args[0] / 100.0f;
        dmgF = AbstractManager<StagePlayerManager>.GetInstance().AffectPlayerAttackPowerSkills( dmgF, unitIdx, atkType, false );
        // System.Math.Round on a double rounds halves to even, so 1800.5 becomes 1800 and 1801.5
        // becomes 1802.
        dmg = (int)System.Math.Round( dmgF );//dmg
        atkAttr = pUnit.mainParam.attr;//atkAttr
        int	recRateSec = asd.args[1];
        string	effName = asd.effName;
        if ( effName == null || effName.Length == 0 )
        {
            // Attributes 0 to 4 each map to a default effect; any other attribute leaves the name
            // null or empty.
            switch ( atkAttr )
            {
                case 0:	effName = "eff129"; break;
                case 1:	effName = "eff130"; break;
                case 2:	effName = "eff131"; break;
                case 3:	effName = "eff132"; break;
                case 4:	effName = "eff133"; break;
            }
        }
        bRet = AbstractManager<SkillExecutorManager>.GetInstance().PlayerUnitAttacksEnemies_SpendSkill( unitIdx, atkType, dmg, atkAttr, false, recRateSec, effName, Finish, -1, false );

        return	bRet;
    }
}
