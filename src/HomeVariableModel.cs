/*
 * Holds layout settings: start, right-next and bottom-next position objects, a reverse flag, a
 * width count, an added height, and second start and bottom-next position objects.
 */
using UnityEngine;

public class HomeVariableModel : MonoBehaviour
{
	public GameObject StartPositionObject;
	public GameObject RightNextPositionObject;
	public GameObject BottomNextPositionObject;
	public bool PlacementRevers;
	/// <summary>
	/// The initializer gives 5 only for a newly added component; a saved scene or prefab value
	/// replaces it.
	/// </summary>
	public int WidthMaxCount = 5;
	public float AddHeightLength;
	//ダンジョン
	public GameObject StartPositionObject2nd;
	public GameObject BottomNextPositionObject2nd;
}
