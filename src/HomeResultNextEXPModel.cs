/*
 * Holds rank, gained exp and next exp texts, an exp gauge object, and MaxSize and MinSize floats.
 */
using UnityEngine;

public class HomeResultNextEXPModel : MonoBehaviour {
	public tk2dTextMesh[] NowRank;
	public tk2dTextMesh[] GetEXPText;
	public GameObject EXPGauge;
	public tk2dTextMesh[] NextEXPText;
	public float MaxSize;
	public float MinSize;
}
