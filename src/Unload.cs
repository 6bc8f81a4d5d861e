/*
 * On each Space key press, asks Unity to unload unused assets and runs a .NET garbage collection.
 */
using System;
using UnityEngine;

public class Unload : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}
}
