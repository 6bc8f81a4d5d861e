/*
 * Holds weight and max weight texts with their new-record objects, a button and an event title
 * root, with no quest name or ranking.
 */
using UnityEngine;

/// <summary>
/// QuestClear 05 のビューモデル
/// </summary>
public class HomeQuestClear05ViewModel : MonoBehaviour
{
	public GameObject ButtonObject;
    public tk2dTextMesh[] Weight;
    public GameObject WeightNewRecode;
    public tk2dTextMesh[] MaxWeight;
    public GameObject MaxWeightNewRecode;
    public GameObject EventTitleRoot;
}
