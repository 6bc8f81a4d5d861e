/*
 * Holds two lists of stage background entries, nBGModels and bBGModels, each pairing a BGID with a
 * StageBGModel.
 */
using UnityEngine;

[System.Serializable]
public class StageBGMaterialInfo
{
	public int BGID;
	public StageBGModel BGModels;
}

public class StageBGMaterialModel : MonoBehaviour
{
 	public StageBGMaterialInfo[] nBGModels;
	public StageBGMaterialInfo[] bBGModels;
}
