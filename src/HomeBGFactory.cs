/*
 * Maps a home screen type to one of seven configured prefab names, loads that prefab from
 * Resources under ResoucesPath, instantiates it and passes the instance to Finish synchronously.
 */
using UnityEngine;

public class HomeBGFactory : AbstractManager<HomeBGFactory>
{
	public string ResoucesPath;

	public string HomeScreenName;

	public string DungeonScreenName;

	public string ExtraScreenName;

	public string GatyaScreenName;

	public string TeamScreenName;

	public string OptionScreenName;

	public string ShopScreenName;

	public void CreateBGScreen(HomeFactory.HomeScreenType type, HandlerObject Finish)
	{
		// Any HomeScreenType value not listed below falls back to HomeScreenName.
		string text = HomeScreenName;
		switch (type)
		{
		case HomeFactory.HomeScreenType.Home:
			text = HomeScreenName;
			break;
		case HomeFactory.HomeScreenType.Quest:
			text = DungeonScreenName;
			break;
		case HomeFactory.HomeScreenType.ExtraScreen:
			text = ExtraScreenName;
			break;
		case HomeFactory.HomeScreenType.Gatya:
			text = GatyaScreenName;
			break;
		case HomeFactory.HomeScreenType.Team:
			text = TeamScreenName;
			break;
		case HomeFactory.HomeScreenType.Other:
			text = OptionScreenName;
			break;
		case HomeFactory.HomeScreenType.Shop:
			text = ShopScreenName;
			break;
		}
		// If the path does not resolve, Resources.Load gives null and Instantiate throws, so
		// Finish is not called.
		GameObject obj = Object.Instantiate((Resources.Load(ResoucesPath + text) as GameObject));
		Finish(obj);
	}

	public GameObject CreateBGScreen_Object(string name)
	{
		return null;
	}
}
