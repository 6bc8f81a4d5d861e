/*
 * Clears the sale selection through SaleManager, reloads the main view and calls Finish at once.
 * Nothing waits on the reload.
 */
using UnityEngine;

//売却まとめてクリアボタン
public class HomeCommand25 : HomeCommandBase
{
    public HomeCommand25()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.BUTTON_SALE_ALLCLEAR);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton,Handler Finish)
    {
        AbstractManager<SaleManager>.GetInstance().SaleClear();

        // リロード
        AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false);

        Finish();
    }
}
