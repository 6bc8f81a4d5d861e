/*
 * Handles the open, back and clear buttons of the sort/filter popup, chosen by kind[0]. Clear (2)
 * resets the filter being shown, refreshes the view and calls Finish directly. Open (0) starts the
 * sort session and back (1) cancels it. Those and any other value close the popup, which is handed
 * Finish.
 */
using UnityEngine;

//ソート/フィルタPOPUPの開/閉/クリアボタン制御
public class HomeCommand29 : HomeCommandBase
{
    public HomeCommand29()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.CHANGE_BOX_SORT_AND_FILTERTYPE_STATUS);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        int form = kind[0];

        if (form == 2)
        {   // クリア
            AbstractManager<BoxManager>.GetInstance().ClearShowingScreenFilter();
            AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false);
            Finish();
        }
        else
        {
            if (form == 0)
            {   // 開く
                AbstractManager<BoxManager>.GetInstance().StartShowingScreenSort();
            }
            else if (form == 1)
            {   // 戻る
                AbstractManager<BoxManager>.GetInstance().CancelShowingScreenSort();
            }
            AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(Finish);
        }
    }
}
