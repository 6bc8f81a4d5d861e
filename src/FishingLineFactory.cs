/*
 * Creates a new unparented instance of the FishingLineObject prefab on each call.
 */
using UnityEngine;

public class FishingLineFactory : AbstractManager<FishingLineFactory>
{
	public GameObject FishingLineObject;

	public GameObject CreateFishing()
	{
		return Object.Instantiate(FishingLineObject);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
