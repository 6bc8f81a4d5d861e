/*
 * Loads a prefab from Resources by graphic ID, falling back to a dummy number, and copies the two
 * arrays of its StageBGMaterialModel into tables keyed by BGID. BGDownLoad fills the tables
 * through a coroutine. GetStageBGModel reads them, choosing a table by the Boss flag, and returns
 * null for unknown levels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGMaterialFactory : AbstractManager<BGMaterialFactory>
{
	private Dictionary<int, StageBGModel> nBGModelsDict;

	private Dictionary<int, StageBGModel> bBGModelsDict;

	public string DummyModelNumber = "000";

	public string FolderPath = "StageBG/";

	public string BGHeadName = "nbg";

	private void Awake()
	{
		nBGModelsDict = new Dictionary<int, StageBGModel>();
		bBGModelsDict = new Dictionary<int, StageBGModel>();
	}

	public void BGDownLoad(int GraphicID, Handler Finish, Handler Error)
	{
		StartCoroutine(DownLoadBGCoroutine(GraphicID, Finish, Error));
	}

	private IEnumerator DownLoadBGCoroutine(int GraphicID, Handler Finish, Handler Error)
	{
		// The ID is zero-padded to three digits, so GraphicID 7 with the default fields loads
		// StageBG/nbg007.
		GameObject obj = Resources.Load(FolderPath + BGHeadName + $"{GraphicID:000}") as GameObject;
		if (obj == null)
		{
			obj = (Resources.Load(FolderPath + BGHeadName + DummyModelNumber) as GameObject);
		}
		if (obj != null)
		{
			StageBGMaterialModel MaterialModel = obj.GetComponent<StageBGMaterialModel>();
			// Each successful load replaces the previous entries; if no prefab loads, the old
			// entries stay.
			nBGModelsDict.Clear();
			bBGModelsDict.Clear();
			for (int i = 0; i < MaterialModel.nBGModels.Length; i++)
			{
				// With duplicate BGIDs the first array entry wins.
				if (!nBGModelsDict.ContainsKey(MaterialModel.nBGModels[i].BGID))
				{
					nBGModelsDict.Add(MaterialModel.nBGModels[i].BGID, MaterialModel.nBGModels[i].BGModels);
				}
			}
			for (int i = 0; i < MaterialModel.bBGModels.Length; i++)
			{
				if (!bBGModelsDict.ContainsKey(MaterialModel.bBGModels[i].BGID))
				{
					bBGModelsDict.Add(MaterialModel.bBGModels[i].BGID, MaterialModel.bBGModels[i].BGModels);
				}
			}
		}
		bool loop = false;
		while (loop)
		{
			yield return 0;
		}
		// Finish runs whether or not a prefab was found.
		Finish();
	}

	private void OnDestroy()
	{
		if (nBGModelsDict != null)
		{
			nBGModelsDict.Clear();
			bBGModelsDict.Clear();
		}
	}

	public StageBGModel GetStageBGModel(bool Boss, int level)
	{
		if (Boss)
		{
			if (bBGModelsDict.ContainsKey(level))
			{
				return bBGModelsDict[level];
			}
		}
		else if (nBGModelsDict.ContainsKey(level))
		{
			return nBGModelsDict[level];
		}
		return null;
	}
}
