/*
 * Applies a unit selection on the home screen: kind[0] picks the unit, and kind[1] equal to 1 also
 * refreshes the main view.
 */
using UnityEngine;

public class HomeCommand01 : HomeCommandBase
{
    public override int ID {
        get {
            return (int)Command_ID.EQUIP_CHANGE;
        }
    }//ID

    /// <summary>
    /// コマンドカテゴリ１の処理を行う予約
    /// </summary>
    /// <param name="model"></param>
    /// <param name="kind"></param>
    /// <param name="Finish"></param>
    public override void Exec(
        HomeInnerModel model, 
        int[] kind,
        HomeFactory.HomeScreenType type,
        int StateID,
        tk2dButton CallButton,
        Handler Finish)
    {
        //ユニット情報を取得 
        bool notWindowClose = false;
        // An empty kind array selects nothing and finishes at once.
        if (kind.Length > 0)
        {
            BoxMonsterStatusInfo info = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfoForSelectNum(kind[0]);
            // The change event fires only when the number maps to a unit and a listener is
            // attached.
            if(info != null)
            {
                if (commandEvent.SelectUnitMonsterNumberChenge != null)
                {
                    commandEvent.SelectUnitMonsterNumberChenge(kind[0]);
                }
            }

            if (kind.Length > 1 && kind[1] == 1)
            {
                notWindowClose = true;
                // Here Finish is passed to the refresh, which then owns calling it, so it must not
                // also run below.
                AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(
                    false,
                    true,
                    Finish,
                    true
                );
            }
        }
        if (!notWindowClose) { Finish.Invoke(); }

    }

}//HomeCommand01
