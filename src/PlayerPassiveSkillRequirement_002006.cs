/// <summary>
/// HP-over requirement used by both the player-unit and vs-enemy checks. Each turns the first
/// argument into a fraction by dividing by 100 and passes when the player's HP is at least MaxHP
/// times that fraction. A setting of 80 with MaxHP 1000 gives a threshold of 800, so HP 800 passes
/// and 799 fails.
/// </summary>
public class PlayerPassiveSkillRequirement_002006 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_002006(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.PlayerHpOver; }
    }

    //発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
    {
        float percent = mIntegerArgs[0] / 100f;

        return CheckPlayerHpOver(percent);
    }

    //攻撃時の条件検査
    public override bool CheckRequirementVsEnemy(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, WavEnemyManager.EnemyStatus enemy)
    {
        float percent = mIntegerArgs[0] / 100f;

        return CheckPlayerHpOver(percent);
    }

    private bool CheckPlayerHpOver(float percent)
    {
        bool isSucceed = false;

        if (AbstractManager<StagePlayerManager>.GetInstance().GetHP() >= AbstractManager<StagePlayerManager>.GetInstance().GetMaxHP() * percent)
        {
            isSucceed = true;
        }

        return isSucceed;
    }

}
