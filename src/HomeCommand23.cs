/*
 * Flips sale mode. It reads the current flag, reinitialises the sale state, stores the inverted
 * flag and reloads the main view before calling Finish.
 */
using UnityEngine;

//売却モード切替ボタン

public class HomeCommand23 : HomeCommandBase
{
    public HomeCommand23()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.BUTTON_SALE_MODE_CHANGE);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton,Handler Finish)
    {
        // The flag is read before SaleInit so that the inversion uses the value from before the
        // reset.
        bool beforeflg = AbstractManager<SaleManager>.GetInstance().SaleFlg;
        AbstractManager<SaleManager>.GetInstance().SaleInit();
        // フラグを売却反転にする
        AbstractManager<SaleManager>.GetInstance().SetSaleFlg(!beforeflg);

        // リロード
        AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false);

        Finish();
    }
}
