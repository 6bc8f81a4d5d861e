/*
 * Loads one prefab through ResourcesLoadManager, keeps its HomeEffectPrefabsModel, and clones
 * effect objects out of that model's arrays on request. PrefabLoad has to finish, signalled by its
 * callback, before CreateEffect or CreateElementEffect run, since both read the stored model.
 * ObjectDestroy and OnDisable drop the references again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class HomeEffectFactory : AbstractManager<HomeEffectFactory> 
{
	public string RecourcesFolderName;

	public string HomeEffectPrefabs;
	
	private HomeEffectPrefabsModel EffectPrefabs = null;
	
	private GameObject EffectPrefabsObject;
	
	public HomeEffectFactory()
	{
	}

	public void PrefabLoad(Handler Finish)
	{
		this.StartCoroutine(PrefabLoadCoroutine(Finish));
	}
	
	private IEnumerator PrefabLoadCoroutine(Handler Finish)
	{
		// The two names are joined with no separator, so any slash between folder and prefab has
		// to be part of RecourcesFolderName.
		string prefabPath = this.RecourcesFolderName+this.HomeEffectPrefabs;
		
		HomeEffectPrefabsModel Model = null;
		bool loop = true;
		
		ResourcesLoadManager Manager = AbstractManager<ResourcesLoadManager>.GetInstance();
		
		Manager.ResourceLoad(prefabPath,
			                 (a)=>
							 {
							        EffectPrefabsObject = a;
									Model = a.GetComponent<HomeEffectPrefabsModel>();
									loop = false;
							 }
							);
		
		while(loop)yield return 0;
		
		// Reached only after the load callback has cleared loop; the coroutine checks it once per
		// frame.
		EffectPrefabs = Model;
		
		Finish();
		
	}

	public GameObject CreateEffect(HomeEffectPrefabsModel.HomeEffectName name)
	{

		GameObject obj = null;
		obj = (GameObject)(GameObject.Instantiate(EffectPrefabs.EffectObjects[(int)name]));
		return obj;
	}

	public GameObject CreateElementEffect(int Attribute)
	{
		GameObject obj = null;
		obj = (GameObject)(GameObject.Instantiate(EffectPrefabs.ElementEffects[Attribute]));
		return obj;
	}

	public void ObjectDestroy()
	{
		if(EffectPrefabs != null)
		{
			EffectPrefabs = null;
			EffectPrefabsObject = null;
		}
	}
	public void OnDisable()
	{
		if(EffectPrefabs != null)
		{
			EffectPrefabs = null;
			EffectPrefabsObject = null;
		}
	}
}
