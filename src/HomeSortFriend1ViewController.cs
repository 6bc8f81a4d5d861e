/*
 * Highlights the active friend sort button. ViewUpdate reads the current sort attribute from
 * FriendHelperManager. For each button in the sort model, it shows ButtonOn and hides ButtonOff
 * when the button's ID equals the attribute's integer value, and does the reverse otherwise.
 * Finish is then called directly.
 */
using UnityEngine.UI;

public class HomeSortFriend1ViewController : HomeViewControllerBase
{
    /// <summary>
    /// Holds only the model from the latest AddModel call, replacing any earlier one; it stays null
    /// until AddModel runs, so AddModel must come before ViewUpdate.
    /// </summary>
    private HomeSortFriend1ViewModel ViewModels = null;

	/// <summary>
	/// Set from the same model's SortModel, but the highlight logic reads the sort model through
	/// ViewModels.
	/// </summary>
	private HomeSortFriend1ButtonModel HomeSortList = null;

    public HomeSortFriend1ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj)
        : base(type, CoroutineObj)
    {
    }
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeSortFriend1ViewModel Model = m.ValueObject.GetComponent<HomeSortFriend1ViewModel>();
        ViewModels = Model;
		HomeSortList = Model.SortModel;
    }
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh,null);
        SetFriendSortRoot(AbstractManager<FriendHelperManager>.GetInstance().NowFriendSortAttribute_Dummy);
        Finish();
    }

    private void SetFriendSortRoot(FriendListComparer.FriendSortAttribute sortAttribute)
    {
        SortFriend1ButtonModel[] infos = ViewModels.SortModel.Infos;
        foreach (var info in infos)
        {
            // Example: when the attribute's value is 2, only the button with ID 2 shows ButtonOn,
            // and every other button shows ButtonOff.
            bool tobeActive = (info.ID == (int)sortAttribute);
            info.ButtonOn.SetActive(tobeActive);
            info.ButtonOff.SetActive(!tobeActive);
        }
    }   
}
