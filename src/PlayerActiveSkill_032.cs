/*
 * Applies a health status to the casting unit and runs a recovery of a share of max HP; it can be
 * used only when HP is not full. The status kind comes from stone type args[1] and its strength
 * from args[0]. The recovery amount is args[2] percent of GetMaxHP. Only the recovery call
 * receives Finish, and ExecSkill returns that call's result.
 */
using UnityEngine;

public class PlayerActiveSkill_032 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_032(PlayerActiveSkillEventClass events ) : base( events )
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
        bool bRet = false;
        if (!AbstractManager<StagePlayerManager>.GetInstance().IsHpFull())
        {
            bRet = true;
        }
        return	bRet;
    }

    //	スキル発動
    public		override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
    {
        bool	bRet = true;
        //	param1 : パーセント
        string	effName1 = asd.effName;
        string	effName2 = asd.effName;
        StagePlayerMonsterManager.	MonsterStatus	m_pPlayer = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster( unitIdx );
        //状態異常の付与
        StagePlayerMonsterManager.	HealthStatusKind	addStat;

        int	param1 = asd.args[ 0 ];
        addStat = AbstractManager<StagePlayerMonsterManager>.GetInstance().ConvertStoneTypeToPlayerHealthStatus((DropFactory.StoneType)asd.args[1]);
        // This result is overwritten by the recovery call below, so the outcome of the status
        // application does not affect the return value.
        bRet = m_pPlayer.HealthStatusAffect( addStat, param1, 1.0f, 0, effName1, () => { return; } );

        //回復の付与
        int	target = 0;
        //	param2 : 回復値
        int	param2 = (int)( AbstractManager<StagePlayerManager>.GetInstance().GetMaxHP() * ( float )asd.args[ 2 ] / 100.0f );
        // For example, max HP 5000 with args[2] = 30 gives 1500; the int cast truncates, so max HP
        // 5001 also gives 1500.
        bRet = AbstractManager<SkillExecutorManager>.GetInstance().PlayerUnitRecovers_CalcSkill( unitIdx, target, param2, 1, effName2, Finish, false );

        //	終了
        return	bRet;
    }
}
