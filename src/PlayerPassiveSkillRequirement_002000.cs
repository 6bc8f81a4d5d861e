/// <summary>
/// Always requirement: the player-unit, vs-enemy, enemy-unit and vs-player checks each return true
/// without reading their inputs or the settings. The two linked-drop checks are not overridden, so
/// they keep the base answer of false. A caller that tests this requirement only through a drop
/// hook never sees it pass.
/// </summary>
public class PlayerPassiveSkillRequirement_002000 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_002000(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.Always; }
    }

    //発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
    {
        bool isSucceed = false;

        isSucceed = true;

        return isSucceed;
    }
    //攻撃時の条件検査
    public override bool CheckRequirementVsEnemy(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, WavEnemyManager.EnemyStatus enemy)
    {
        bool isSucceed = false;

        isSucceed = true;

        return isSucceed;
    }

    //敵ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementEnemyUnit(WavEnemyManager.EnemyStatus targetEUnit)
    {
        bool isSucceed = false;

        isSucceed = true;

        return isSucceed;
    }

    //攻撃を受けた時の条件検査
    public override bool CheckRequirementVsPlayer(WavEnemyManager.EnemyStatus targetEUnit, int atkAttr)
    {
        bool isSucceed = false;

        isSucceed = true;

        return isSucceed;
    }

}
