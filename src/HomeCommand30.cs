/*
 * Stores the quest rank level from kind[0] in QuestManager. It then closes the popup, passing
 * Finish to the close call instead of calling it here.
 */
using UnityEngine;

//クエスト難易度ボタン
public class HomeCommand30 : HomeCommandBase
{
    public HomeCommand30()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.CHANGE_QUEST_RANKLEVEL);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton,Handler Finish)
    {
        int array = kind[0];
        AbstractManager<QuestManager>.GetInstance().SetRankLevel(array);

        AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(Finish);
    }
}
