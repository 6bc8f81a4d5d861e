/// <summary>
/// お知らせ画面に遷移（ホームメニューのアンケートから）
/// </summary>
public class HomeCommand119 : HomeCommandBase
{
	public override int ID { get { return 118; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
        // kind[0] is cast directly to a ViewInfoTab. The tab is stored before the main view
        // refresh, which receives Finish as its callback.
        InformationManager.ViewInfoTab setTab = (InformationManager.ViewInfoTab)kind[0];

        AbstractManager<InformationManager>.GetInstance().SetViewTab(setTab);
		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, Finish, true);
	}
    
}
