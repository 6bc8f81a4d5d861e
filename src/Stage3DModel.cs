/*
 * Derives from AbstractManager<Stage3DModel> and holds two GameObject references.
 */
using UnityEngine;

public class Stage3DModel : AbstractManager<Stage3DModel>
{
	public GameObject YORIHIMEModel;
	public GameObject BIKUModel;
}
