/// <summary>
/// Updates the shared selected unit through commandEvent and finishes synchronously. With an empty
/// kind array it uses the current screen's SelectIndex from HomeInnerScreenManager, otherwise
/// kind[0]. Either way, CommonSelectUnitMonsterNumberChenge is called before Finish.
/// </summary>
public class HomeCommand04 : HomeCommandBase
{
    public override int ID {
        get {
            return (int)Command_ID.COM_REQUEST;
        }
    }//ID

    /// <summary>
    /// コマンドカテゴリ4の処理を行う予約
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

        if (kind.Length == 0)
        {
            //今選択しているモンスタを判別する
            HomeInnerkeepInfo info = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowInfo();
            //選択情報を更新する
            commandEvent.CommonSelectUnitMonsterNumberChenge(info.SelectIndex);
 
        }
        else
        {
            //選択情報を更新する
            commandEvent.CommonSelectUnitMonsterNumberChenge(kind[0]);
        }
        Finish();
    }

}//HomeCommand04
