/*
 * Bundles one inner screen's base object, optional move object, their model components, screen
 * type, state and view IDs.
 */
using UnityEngine;

public class InnerScreenStatus
{

	public GameObject BaseObj;
	public GameObject MoveObj;

	public HomeInnerModel BaseModel;
	public HomeInnerModel_Move MoveModel;

	public HomeFactory.HomeScreenType Type;
	public int StateID;

	public HomeInnerkeepInfo Info;

	public int ViewID;
	public int MoveViewID;
	public int ViewWindowID;

	public InnerScreenStatus(GameObject bo, GameObject mo, HomeFactory.HomeScreenType type, int stateID)
	{
		BaseObj 	= bo;
		MoveObj 	= mo;

		BaseModel = bo.GetComponent<HomeInnerModel>();
		// MoveModel stays null when no move object is given.
		if (mo != null)
		{
			MoveModel = mo.GetComponent<HomeInnerModel_Move>();
		}
		else
		{
			MoveModel = null;
		}
		Type 		= type;
		StateID 	= stateID;

		// ViewWindowID starts at -1, while ViewID and MoveViewID keep the default 0.
		ViewWindowID = -1;
	}

}
