/*
 * Holds references for a quest-clear result screen with the same fields as
 * HomeQuestClear03ViewModel: button, quest name, weight, max weight and ranking texts with
 * new-record objects, and title roots.
 */
using UnityEngine;

/// <summary>
/// QuestClear 04 のビューモデル
/// </summary>
public class HomeQuestClear04ViewModel : MonoBehaviour
{
	public GameObject ButtonObject;
	public tk2dTextMesh[] QuestName;
    public tk2dTextMesh[] Weight;
    public GameObject WeightNewRecode;
    public tk2dTextMesh[] MaxWeight;
    public GameObject MaxWeightNewRecode;
    public tk2dTextMesh[] Ranking;
    public GameObject RankingNewRecode;
    public GameObject DailyTitleRoot;
    public GameObject EventTitleRoot;
}
