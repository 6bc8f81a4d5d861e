using UnityEngine;

/// <summary>
/// The transition and status arrays that HomeInnerModel and HomeInnerModel_Move share; the view
/// controller reads them from either.
/// </summary>
public class HomeInnerModel_View : MonoBehaviour
{
	public HomeInnerTransitionModel[] HomeScreenRoots;
	public HomeInnerUIStatusValueModel[] HomeScreenMonsterStatus;
}
