/*
 * Passes the player-unit check when the whole party shows at least the first argument's number of
 * distinct attributes. Both the main and sub parameters of every player monster count, while the
 * target unit and mainsub are not read.
 */
using System.Collections.Generic;


public class PlayerPassiveSkillRequirement_002003 : PlayerPassiveSkillRequirementBase
{
    public PlayerPassiveSkillRequirement_002003(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.PartyAttrCount; }
    }

    //発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
    {
        bool isSucceed = false;

        StagePlayerMonsterManager.MonsterStatus pUnit;

        StagePlayerMonsterManager.MonsterStatus.UnitParam param;

        List<int> attrs = new List<int>();

        // The monster count is fetched again on each pass, and each monster is read by index from
        // the same manager.
        for (int i = 0; i < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); ++i)
        {
            pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster(i);

            for (int pos = 0; pos < 2; ++pos)
            {
                if (pos == 0)
                {
                    param = pUnit.mainParam;
                }
                else
                {
                    param = pUnit.subParam;
                }

                // A missing main or sub parameter adds nothing, so three monsters with null sub
                // parameters give at most three attributes.
                if (param == null)
                {
                    continue;
                }

                int attr = param.attr;

                if (!attrs.Contains(attr))
                {
                    attrs.Add(attr);
                }
            }
        }

        if (attrs.Count >= mIntegerArgs[0])
        {
            isSucceed = true;
        }

        return isSucceed;
    }

}
