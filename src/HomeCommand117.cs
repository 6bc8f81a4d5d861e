/// <summary>
/// ランキング情報画面
/// </summary>
public class HomeCommand117 : HomeCommandBase
{
	public override int ID { get { return 116; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
        // kind[0] is cast straight to a ViewReward value, so callers pass the enum's integer. The
        // scroll position is then reset, and the main view refresh receives Finish as its
        // callback.
        int getI = kind[0];
		AbstractManager<RankingManager>.GetInstance().SetViewableRewardRewardType((RankingManager.ViewReward)getI);
        AbstractManager<RankingManager>.GetInstance().InitScrollPostion = true;

		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, Finish, true);
	}
    
}
