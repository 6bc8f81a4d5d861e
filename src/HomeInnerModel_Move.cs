using UnityEngine;

/// <summary>
/// Adds an automatic swipe flag to the transition and status arrays of HomeInnerModel_View.
/// </summary>
public class HomeInnerModel_Move : HomeInnerModel_View
{
	public bool AutoSwipe;
}
