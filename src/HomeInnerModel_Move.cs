using UnityEngine;

/// <summary>
/// Repeats the transition and status arrays of HomeInnerModel and adds an automatic swipe flag.
/// </summary>
public class HomeInnerModel_Move : MonoBehaviour
{
	public HomeInnerTransitionModel[] HomeScreenRoots;
	public HomeInnerUIStatusValueModel[] HomeScreenMonsterStatus;
	public bool AutoSwipe;
}
