/*
 * Holds start and next position objects and an added height length.
 */
using UnityEngine;

public class HomeVariableQuestModel : MonoBehaviour
{
	public GameObject StartPositionObject;
	public GameObject NectPositionObject;
	public float AddHeightLength;
}
