/*
 * Keeps at most one live instance per home effect name. Creating an effect destroys and replaces
 * any instance held under the same name, and each instance destroys its own object when its
 * EffectTrigger reports that the animation has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeEffectManager : AbstractManager<HomeEffectManager>
{

	Dictionary<HomeEffectPrefabsModel.HomeEffectName, HomeEffectMaInfo> EffectObjects;

	private void Awake()
	{
		EffectObjects = new Dictionary<HomeEffectPrefabsModel.HomeEffectName, HomeEffectMaInfo>();
	}

	public void CreateEffect(HomeEffectPrefabsModel.HomeEffectName effectName)
	{
		GameObject obj = null;
		obj = AbstractManager<HomeEffectFactory>.GetInstance().CreateEffect(effectName);

		if (obj != null)
		{
			if (EffectObjects.ContainsKey(effectName))
			{
				EffectObjects[effectName].ClearObj();
				EffectObjects.Remove(effectName);
			}

			EffectObjects.Add(effectName, new HomeEffectMaInfo(obj));
		}

	}

}

public class HomeEffectMaInfo
{
	public GameObject EffectObject;
	EffectTrigger trigger;

	public HomeEffectMaInfo(GameObject obj)
	{
		this.EffectObject = obj;
		// Requires an EffectTrigger on the object. ClearObj unsubscribes before destroying, so the
		// handler does not stay attached.
		trigger = EffectObject.GetComponent<EffectTrigger>();
		trigger.AnimationFinish += EndTrigger;
	}

	public void EndTrigger()
	{
		ClearObj();
	}

	public void ClearObj()
	{
		trigger.AnimationFinish -= EndTrigger;
		Object.Destroy(EffectObject);
	}

}
