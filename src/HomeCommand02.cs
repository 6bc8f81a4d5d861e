using UnityEngine;

public class HomeCommand02 : HomeCommandBase
{
    public override int ID {
        get {
            return (int)Command_ID.SELECT_MONSTER_CHANGE;
        }
    }//ID

    /// <summary>
    /// コマンドカテゴリ2の処理を行う予約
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
        //ユニットを選択する 
        if (kind[0] < 0)//kind[0]==-1 is out of the unit screen
        {
            Finish(); return;
        }
        if (commandEvent.SelectUnitNumberChenge != null)
        {
            commandEvent.SelectUnitNumberChenge(kind[0]);
        }
        Finish();
    }

}//HomeCommand02
