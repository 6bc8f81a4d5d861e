/// <summary>
/// Passes the player-unit check when the player's HP is at most MaxHP times the first argument over
/// 100. With a setting of 30 and MaxHP 1000 the bound is 300, so HP 300 passes and 301 fails; other
/// hooks stay false.
/// </summary>
public class PlayerPassiveSkillRequirement_002007 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_002007(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.PlayerHpUnder; }
    }

    //発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
    {
        bool isSucceed = false;

        float percent = mIntegerArgs[0] / 100f;

        if (AbstractManager<StagePlayerManager>.GetInstance().
            GetHP() <= AbstractManager<StagePlayerManager>.GetInstance().GetMaxHP() * percent)
        {
            isSucceed = true;
        }

        return isSucceed;
    }

}
