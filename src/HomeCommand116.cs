/// <summary>
/// 杖の詳細画面に遷移
/// </summary>
public class HomeCommand116 : HomeCommandBase {
    public override int ID { get { return 115; } }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
        tk2dButton CallButton, Handler Finish) {
        // クエスト編成から来た場合は装備杖情報を
        // ショップから来た場合は引数から取得
        int SetRodID = -1;
        // The rod ID comes from the selected unit's equipped rod when called from the Quest
        // screen, and from kind[0] when called from the Shop; any other screen type leaves it at
        // -1.
        if (type == HomeFactory.HomeScreenType.Quest) {

            UnitInfo player_unit_info = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo();

            SetRodID = player_unit_info.RodID;
        }
        else if (type == HomeFactory.HomeScreenType.Shop) {

            SetRodID = kind[0];
        }

        // At -1 no rod view opens and Finish runs at once. Otherwise the rod's box info is shown
        // in the RodView state with the strengthening button disabled.
        if (SetRodID != -1) {
            // 杖情報の取得
            RodBoxInfo rodinfo = AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(SetRodID);

            AbstractManager<RodViewManager>.GetInstance().SetViewRodInfo(rodinfo);
            AbstractManager<RodViewManager>.GetInstance().SetStrengtheningButtonEnable(false);
            commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, (int)HomeFactory.ExtraviewStateViewType.RodView, -1, null, true, Finish);
        }
        else {
            Finish.Invoke();
        }
    }

}
