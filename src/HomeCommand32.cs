/*
 * Drives the attribute choice popup for an attribute-draw gacha from kind[0]. Any value other than
 * -1 is stored as a local selection and the view is refreshed, with the popup left open. A value
 * of -1 is the confirm button, which applies the selected index and closes the popup with Finish.
 */
using UnityEngine;

//ガチャ属性抽選時の属性選択ポップアップ内属性選択ボタン
public class HomeCommand32 : HomeCommandBase
{
    public HomeCommand32()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.ATTRIBUTE_SELECT_BUTTON);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        int array = kind[0];

        if (array != -1)
        {   // 属性ボタン
            AbstractManager<GatyaManager>.GetInstance().SetSelectAttributeLocal(array);
            AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true);
            Finish();
        }
        else
        {   // 決定
            AbstractManager<GatyaManager>.GetInstance().ApplySelectAttrIndex();
            AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(Finish);
        }
    }
}
