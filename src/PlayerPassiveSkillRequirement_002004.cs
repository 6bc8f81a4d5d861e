/// <summary>
/// HP-at-maximum requirement, answered the same way by the player-unit and vs-enemy checks. Both
/// call CheckPlayerHpMax, which passes when the player's HP is at least MaxHP times 1.0. With MaxHP
/// 1000, HP 1000 passes and 999 fails, and HP above the maximum would also pass because the
/// comparison is greater-or-equal.
/// </summary>
public class PlayerPassiveSkillRequirement_002004 : PlayerPassiveSkillRequirementBase
{
    public PlayerPassiveSkillRequirement_002004(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.PlayerHpMax; }
    }

    //発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
    {
        return CheckPlayerHpMax();
    }

    //攻撃時の条件検査
    public override bool CheckRequirementVsEnemy(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, WavEnemyManager.EnemyStatus enemy)
    {
        return CheckPlayerHpMax();
    }

    private bool CheckPlayerHpMax()
    {
        bool isSucceed = false;

        float percent = 1.0f;

        if (AbstractManager<StagePlayerManager>.GetInstance().GetHP() >= AbstractManager<StagePlayerManager>.GetInstance().GetMaxHP() * percent)
        {
            isSucceed = true;
        }

        return isSucceed;
    }

}
