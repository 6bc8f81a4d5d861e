/*
 * Applies one sort or filter option chosen in the popup. kind[0] carries both the option range and
 * the enum value. Values below 100 are cast to a sort attribute and set. Values from 100 to 199
 * switch a filter attribute, and 200 or more switch an ability filter. For example, 105 switches
 * BoxFilterAttribute 105, because the raw value is cast unchanged.
 */
using UnityEngine;

//ポップアップ内ソート/フィルタ変更
public class HomeCommand28 : HomeCommandBase
{
    public HomeCommand28()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.CHANGE_BOX_SORT_AND_FILTERTYPE);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        int array = kind[0];

        if (array < 100)
        {
            AbstractManager<BoxManager>.GetInstance().SetNowSortAttribute((UnitListComparer.UnitListSortAttribute)array);
        }
        else if (array < 200)
        {
            AbstractManager<BoxManager>.GetInstance().SwitchNowFilterAttribute((BoxManager.BoxFilterAttribute)array);
        }
        else
        {
            AbstractManager<BoxManager>.GetInstance().SwitchNowAbilityFilterAttribute((BoxManager.AbilityFilterButtonType)array);
        }

        AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false);
        Finish();
    }
}
