/*
 * Chooses the box list's sort or filter mode from kind[0] and refreshes the main view. A value of
 * 0 selects Sort and 1 selects Filter. Any other value, including a negative one, falls to
 * AbilityFilter. Finish is called right after the refresh request.
 */
using UnityEngine;

//ポップアップでソート/フィルタ変更
public class HomeCommand27 : HomeCommandBase
{
    public HomeCommand27()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.CHANGE_NOW_SORT_AND_FILTERTYPE);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        int array = kind[0];
        if (array == 0)
        {
            AbstractManager<BoxManager>.GetInstance().SetNowSortType(BoxManager.BoxSortType.Sort); // ソート
        }
        else if (array == 1)
        {
            AbstractManager<BoxManager>.GetInstance().SetNowSortType(BoxManager.BoxSortType.Filter); // フィルタ
        }
        else
        {
            AbstractManager<BoxManager>.GetInstance().SetNowSortType(BoxManager.BoxSortType.AbilityFilter); // 能力値フィルター
        }

        AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false);
        Finish();
    }
}
