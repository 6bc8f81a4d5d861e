/// <summary>
/// モンスターの詳細などビューを開いたらスキルの選択する場所を変更する
/// </summary>
class HomeCommand122 : HomeCommandBase
{

	public override int ID { get { return 121; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
		// Picks the initial skill tab group from the calling screen. On Other, StateID 5 or 8
		// gives Friend, 10 gives Helper and 3 gives PictureBook. On ExtraView, only the
		// TsuuhanResultView state applies, giving Gacha with true as the second argument. Any
		// other screen and state pair sets nothing.
		if (type == HomeFactory.HomeScreenType.Other) {

			if (StateID == 5 || StateID == 8) {
				//フレンド
				AbstractManager<UnitViewManager>.GetInstance().SetInitSkillTabTypeGroup (UnitViewManager.UnitDetailsScreenGroup.Friend, false);

			} else if (StateID == 10) {
				//おてつだい
				AbstractManager<UnitViewManager>.GetInstance().SetInitSkillTabTypeGroup (UnitViewManager.UnitDetailsScreenGroup.Helper, false);

			} else if (StateID == 3) {
				// 図鑑
				AbstractManager<UnitViewManager>.GetInstance().SetInitSkillTabTypeGroup (UnitViewManager.UnitDetailsScreenGroup.PictureBook, false);
			}

		} else if (type == HomeFactory.HomeScreenType.ExtraView) {
			if (StateID == (int)HomeFactory.ExtraviewStateViewType.TsuuhanResultView) {
				//通販一覧からの場合
				AbstractManager<UnitViewManager>.GetInstance().SetInitSkillTabTypeGroup (UnitViewManager.UnitDetailsScreenGroup.Gacha, true);
			}
		}
	}

}
