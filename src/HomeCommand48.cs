/// <summary>
/// Stores kind[0] as the information index and clears InformationManager's URL list, then finishes
/// at once without a screen transition.
/// </summary>
public class HomeCommand48 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 47;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int informationIndex = kind[0];
		AbstractManager<InformationManager>.GetInstance().SetInformationIndex(informationIndex);
		AbstractManager<InformationManager>.GetInstance().ClearURLList();
		Finish();
	}
}
