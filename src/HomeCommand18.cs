/// <summary>
/// 経験値ブーストボタンが押された際の演出ターゲットが変更する
/// </summary>
public class HomeCommand18 : HomeCommandBase
{
	public override int ID { get { return 17; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
		//押したボタンによって対象が変わる（SelectNum）
		int ModeNum = kind [0];

		//一人時はモード番号のみ
		//フレンド等のターゲット番号＋＝モード番号

		HomeInnerkeepInfo nInfo = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowInfo ();
		// The target is kind[0] plus the kept GlowPlusNum offset. Mode 1 with offset 3 sends 4 to
		// GlowUpPlusSetEvent; with no offset, the mode number passes through unchanged.
		ModeNum = ModeNum + nInfo.GlowPlusNum;

		//SelectBoxIDがなくならないのでSelectNumを採用

		commandEvent.GlowUpPlusSetEvent (ModeNum);

		Finish.Invoke ();
	}

}
