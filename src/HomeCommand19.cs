/*
 * Applies a pending glow-up to the monster shown in the unit view, and does nothing when no
 * glow-up count is set. When GlowPlusNum is non-zero, it works out the EXP gap between the
 * monster's current level and that level plus the count. It levels the monster up only if the gap
 * does not exceed the player's money. In that case it charges money, resets the pending count
 * through commandEvent and fires the glow effect. The non-zero branch refreshes the main view
 * either way, and Finish is called on both branches.
 */
using UnityEngine;

public class HomeCommand19 : HomeCommandBase
{
    public HomeCommand19()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.ACTION_GLOW_UP);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton,Handler Finish)
    {
        HomeInnerkeepInfo Info = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowInfo();
        if (Info.GlowPlusNum != 0)
        {

            int sbefore;
            int splus;
            int slplus;
            BoxMonsterStatusInfo BoxInfo = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();
            int NeedMoney = 0;
            int GlowUpLevel = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowInfo().GlowPlusNum;
            // Cumulative EXP at the target level minus cumulative EXP at the current level gives
            // the gap. For example, 1500 at level 12 minus 1000 at level 10 leaves 500.
            int NeedEXP = AbstractManager<PlayerInfoManager>.GetInstance().GetAllMonsterEXP(BoxInfo.MonsterStatus.baseStatus.ExpTableID, GlowUpLevel + BoxInfo.MonsterStatus.Level);
            NeedEXP -= AbstractManager<PlayerInfoManager>.GetInstance().GetAllMonsterEXP(BoxInfo.MonsterStatus.baseStatus.ExpTableID, BoxInfo.MonsterStatus.Level);
            int MyMoney = AbstractManager<PlayerInfoManager>.GetInstance().MyMoney;
            if (NeedEXP <= MyMoney)
            {
                // LevelUP reports the money to charge through NeedMoney. The amount charged below
                // is that value, not the NeedEXP figure used for the check above.
                BoxInfo.MonsterStatus.LevelUP(Info.GlowPlusNum, out NeedMoney, out sbefore, out splus, out slplus);
                commandEvent.GlowUpPlusSetEvent(0);
                AbstractManager<PlayerInfoManager>.GetInstance().UseMyMoney(NeedMoney);
                // The effect handler is optional, so it is invoked only when one is attached. It
                // receives the before and plus values that LevelUP reported.
                if (commandEvent.GlowEffectOnEvent != null) { commandEvent.GlowEffectOnEvent(sbefore, splus, slplus); }

            }
            AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
        }
        else
        {
            // Both inner branches are empty, so when no glow-up count is pending the only effect
            // of this command is the Finish call.
            BoxMonsterStatusInfo BoxInfo = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();
            int MaxLv = BoxInfo.MonsterStatus.baseStatus.MaxLevel;
            int MyLv = BoxInfo.MonsterStatus.Level;
            if (MaxLv == MyLv)
            {   // 最大レベル
            }
            else
            {   // 選択してね
            }
        }
        Finish();
    }
}
