/// <summary>
/// Passes the player-unit check exactly when StagePlayerManager reports fever mode. The unit,
/// mainsub and settings are ignored, and every other hook keeps the base false.
/// </summary>
public class PlayerPassiveSkillRequirement_002008 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_002008(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.PlayerFerverMode; }
    }

    //発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
    {
        return AbstractManager<StagePlayerManager>.GetInstance().IsFeverMode();
    }

}
