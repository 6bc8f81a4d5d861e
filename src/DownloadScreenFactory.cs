/*
 * Instantiates one of two screen prefabs loaded from Resources under RootFolderName; each call
 * makes a new instance and returns it.
 */
using UnityEngine;

public class DownloadScreenFactory : AbstractManager<DownloadScreenFactory>
{
	public string RootFolderName = "Screen/";

	public string FirstDonwloadScreenName = "DownloadScreenModel";

	public string DonwloadScreenName = "ProgressScreen";

	public GameObject CreateFirstDownloadScreenModel()
	{
		return Object.Instantiate((Resources.Load(RootFolderName + FirstDonwloadScreenName) as GameObject));
	}

	public GameObject CreateDownloadScreenModel()
	{
		return Object.Instantiate((Resources.Load(RootFolderName + DonwloadScreenName) as GameObject));
	}
}
