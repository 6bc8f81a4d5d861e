/*
 * Resets selection state for the screen and state on which the release button was pressed,
 * choosing one branch by screen type and state ID. Most branches clear or reinitialise a manager,
 * and the sale-related ones also refresh the main view. Those branches then fall through to
 * Finish. The rod box part states pass Finish to ViewRefleshMain and return, so Finish runs from
 * that refresh instead. Combinations that match no branch simply call Finish.
 */
using UnityEngine;

public class HomeCommand22 : HomeCommandBase
{
    public HomeCommand22()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.BUTTON_SCREEN_RELEASE);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        bool allScreenReCreate = true;          // 全変更はチェックを入れる

        if(type == HomeFactory.HomeScreenType.Team && StateID == (int)HomeCommandFactory.HomeStateIdTeam.TEAM_SALE)
        {   // チーム
            // While SaleFlg is set, the sale info is updated in place. Otherwise the flag is
            // forced off and the sale state reinitialised.
            if (AbstractManager<SaleManager>.GetInstance().SaleFlg)
            {   // 売却中
                AbstractManager<SaleManager>.GetInstance().SaleInfoReUpdate();
                AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true);
            }
            else
            {   // 通常
                AbstractManager<SaleManager>.GetInstance().SetSaleFlg(false);
                AbstractManager<SaleManager>.GetInstance().SaleInit();
                AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true);
            }
        }
        else if (type == HomeFactory.HomeScreenType.ExtraView && StateID == (int)HomeCommandFactory.HomeStateIdExtraView.EX_VIEW_BOX_STATUS)
        {   // 宝箱ステータス
            // ボックスのみ再作成
            AbstractManager<BoxManager>.GetInstance().SetNowSortType(AbstractManager<BoxManager>.GetInstance().NowSortType);
        }
        else if (type == HomeFactory.HomeScreenType.ExtraScreen && StateID == (int)HomeCommandFactory.HomeStateIdExtraScreen.EX_SCREEN_SALECHECK)
        {   // 売却確認
            AbstractManager<SaleManager>.GetInstance().SaleInit();
            AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true);
        }
        else if (type == HomeFactory.HomeScreenType.Other && StateID == (int)HomeCommandFactory.HomeStateIdOther.OTHER_FIND_FUND)
        {    // フレンド
            // Sets the friend search ID to an empty string. If a listener is attached to
            // FriendSearchIDUpdate, it is then told the search ID changed.
            AbstractManager<FriendHelperManager>.GetInstance().SetSearchFriendID(string.Empty);
            if (commandEvent.FriendSearchIDUpdate != null) { commandEvent.FriendSearchIDUpdate(); }
        }
        else if (type == HomeFactory.HomeScreenType.Team && StateID == (int)HomeCommandFactory.HomeStateIdTeam.TEAM_BREED_END)
        {   // 孵化
            // 単色更新
        }
        else if (type == HomeFactory.HomeScreenType.Team && StateID == (int)HomeCommandFactory.HomeStateIdTeam.TEAM_PASSIVE_SKILL_SELECT)
        {   // 合成
            // Leaving the passive skill selection resets the chosen passive skill in
            // MonsterJoinManager.
            AbstractManager<MonsterJoinManager>.GetInstance().SelectPassiveSkillReset();
        }
        else if (type == HomeFactory.HomeScreenType.Team &&
                (StateID == (int)HomeCommandFactory.HomeStateIdTeam.TEAM_PART01 || StateID == (int)HomeCommandFactory.HomeStateIdTeam.TEAM_PART03 || StateID == (int)HomeCommandFactory.HomeStateIdTeam.TEAM_PART02))
        {   // ロッドボックスカスタム
            // 装着画面終了
            AbstractManager<RodBoxManager>.GetInstance().ResetChageInfoFlg();

            // 渡された情報でCreate
            allScreenReCreate = false;
            // Finish goes to the refresh so it runs after the rebuild. The early return keeps it
            // from being called a second time below.
            AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, Finish);
            return;
        }
        else if (type == HomeFactory.HomeScreenType.Team && StateID == (int)HomeCommandFactory.HomeStateIdTeam.TEAM_PART00)
        {   // ロッドボックス変更
            AbstractManager<PlayerInfoManager>.GetInstance().SetSelectRodID(-1);
        }
        else if (type == HomeFactory.HomeScreenType.Team && StateID == (int)HomeCommandFactory.HomeStateIdTeam.TEAM_EVENTSALE)
        {
            //　売却
            AbstractManager<SaleManager>.GetInstance().SaleInit();
        }
        // This is false only on the rod box part path, which has already returned, so every other
        // branch reaches Finish here.
        if (allScreenReCreate)
        {
            Finish();
        }
    }
}
