/*
 * Loads adventure scenario asset bundles and creates objects from what they hold. SetModel runs a
 * coroutine that loads the tutorial bundle when type is 0, and otherwise a per-chapter bundle
 * chosen by cp, with the inner asset name built from AssetModelName. Each path polls a flag that
 * the CacheLoadManager callback clears, reports success or failure to AdvScriptManager, keeps the
 * AdventureAssetModel component and then calls Finish. CreateGraphicModel and GetScenarioFile read
 * that stored model, and CreateEffect reads the model that LoadEffect stores, so each needs its
 * loader to have finished. FirstDownloadFile queues the tutorial bundle and the consecutively
 * numbered scenario bundles for download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdventureFactory : 
	AbstractManager<AdventureFactory>
{
	/// <summary>
	/// Bundle name pattern: {0} gets cp when loading and a running index from 1 when queuing
	/// downloads, e.g. cp 3 gives "adventure_assets_p3".
	/// </summary>
	private const string ScenarioAssetsName = "adventure_assets_p{0}";

	public string AdventureBaseModel;
	public string AssetModelName;
	public string TutorialAssetName;
	public string AdventureEffectAssetName;

	private AdventureEffectModel EffectModel;
	private AdventureAssetModel mAssetModel;

	public void SetModel(int type, int cp, int area, int stage, Handler Finish)
	{
		StartCoroutine(LoadModelCoroutine(type, cp, area, stage, new Handler(() => { Finish(); })));
	}

	IEnumerator LoadModelCoroutine(int type, int cp, int area, int stage, Handler Finish)
	{
		// Cleared by the load callback; the loops below poll it once per frame until the bundle
		// arrives.
		bool wait = true;
		string assetName = string.Empty;
		// Dropping the old model first means a failed load leaves mAssetModel null, so
		// GetScenarioFile then returns null instead of stale data.
		if (mAssetModel != null) {
			mAssetModel = null;
		}
		
		GameObject go = null;
		
		if (type == 0) {
			//TUTORIAL
			AbstractManager<AdvScriptManager>.GetInstance().SkipButtonVisible = false;
			// For the tutorial, the bundle file and the asset inside it both use
			// TutorialAssetName.
			AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoadFromFile(AbstractManager<DirectoryManager>.GetInstance().AdvScenarioDirectoryPath, TutorialAssetName + ".unity3d", new HandlerObject((GameObject obj) => {
				go = obj;
				wait = false;
			}), TutorialAssetName);
			while (wait) {
				yield return 0;
			}
		} else {
			AbstractManager<AdvScriptManager>.GetInstance().SkipButtonVisible = true;
			// AssetModelName is a format string filled with type, area and stage as {0}, {1} and
			// {2}.
			assetName = string.Format(this.AssetModelName, type, area, stage);
			string base_assetName = string.Format(ScenarioAssetsName, cp);
			AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoadFromFile(AbstractManager<DirectoryManager>.GetInstance().AdvScenarioDirectoryPath, base_assetName + ".unity3d", new HandlerObject((GameObject obj) => {
				go = obj;
				wait = false;
			}),assetName);
			while(wait) {
				yield return 0;
			}
		}
		// A null object from the callback counts as failure: AdvScriptManager gets -1, otherwise
		// 0.
		if ( go != null ) {
			AbstractManager<AdvScriptManager>.GetInstance().SetError(0);
			mAssetModel = go.GetComponent<AdventureAssetModel>();
		} else {
			AbstractManager<AdvScriptManager>.GetInstance().SetError(-1);
		}

		yield return 0;

		Finish();
	}

	public GameObject CreateAdventureModel()
    {
        GameObject go = Instantiate(Resources.Load("Adventure/" + this.AdventureBaseModel)) as GameObject;
        return go;
    }

    public GameObject CreateGraphicModel(int num)
    {
		// Needs a model from a successful SetModel; returns null when Graphic has nothing for num.
		GameObject go = mAssetModel.Graphic.GetValue(num);
		if ( go != null ) {
			return Object.Instantiate(go) as GameObject;
		}
        return null;
    }

    public GameObject CreateAnimationModel(int num)
    {
		return null;
    }

	public void LoadEffect(Handler Finish) 
	{
		StartCoroutine(LoadEffectCoroutin(Finish));
	}

	IEnumerator LoadEffectCoroutin(Handler Finish) 
	{
		bool loop = true;
		string url = FileManager.GetCachePath() + AbstractManager<DirectoryManager>.GetInstance().EffectGeneralDirectoryPath + AdventureEffectAssetName + ".unity3d";
		AbstractManager<CacheLoadManager>.GetInstance().CacheLoad(8, url, AdventureEffectAssetName, AdventureEffectAssetName, new HandlerObject((GameObject obj) => {
			this.EffectModel = obj.GetComponent<AdventureEffectModel>();
			loop = false;
		}));
		while(loop) {
			yield return 0;
		}

		Finish();
	}

	public GameObject CreateEffect(int val) 
	{
		// val indexes AdventureEffects directly, so LoadEffect must have completed and val must be
		// within that array.
		return Instantiate(EffectModel.AdventureEffects[val]) as GameObject;
	}

	public TextAsset GetScenarioFile()
	{
		if ( mAssetModel != null && mAssetModel.Scenario != null ) {
			return mAssetModel.Scenario;
		}
		return null;
	}

	public void FirstDownloadFile()
    {
        List<int> type = new List<int>();
        List<string> download = new List<string>();
        // The tutorial bundle is queued only while TutorialType is 0.
        if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType == 0)
        {
            type.Add(10);
            download.Add(AbstractManager<DirectoryManager>.GetInstance().AdvScenarioDirectoryPath + TutorialAssetName + ".unity3d");
        }
		int idx = 1;
		// Probes p1, p2, … in order and stops at the first name missing from the version list,
		// e.g. with p1 and p2 listed but not p3, two scenario bundles are queued and later numbers
		// are never checked.
		while(true)
		{
			string assetName = string.Format(ScenarioAssetsName, idx);
			if (AbstractManager<CacheLoadManager>.GetInstance().ExistFileVersionList(10, assetName)) {
				type.Add(10);
				download.Add(AbstractManager<DirectoryManager>.GetInstance().AdvScenarioDirectoryPath + assetName + ".unity3d");
				idx++;
			} else {
				break;
			}
		}
		
		// type and download are parallel arrays, one entry per file.
		AbstractManager<DownloadManager>.GetInstance().AddAssetDownload(type.ToArray(), download.ToArray());
	}

	public void Clear()
	{
		if ( this.AdventureBaseModel != null ) {
			this.AdventureBaseModel = null;
		}
		if ( mAssetModel != null ) {
			mAssetModel = null;
		}
	}
}
