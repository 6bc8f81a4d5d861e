/*
 * Toggles the quest info display. It reads QuestInfoFlg, writes the inverse through
 * SetQuestInfoOn, then refreshes the main view so the change shows and calls Finish.
 */
using UnityEngine;

//クエスト情報ボタン
public class HomeCommand31 : HomeCommandBase
{
    public HomeCommand31()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.QUEST_INFO_DISPLAY_BUTTON);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        bool flg = AbstractManager<QuestManager>.GetInstance().QuestInfoFlg;

        AbstractManager<QuestManager>.GetInstance().SetQuestInfoOn(!flg);
        AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false);
        Finish();
    }
}
