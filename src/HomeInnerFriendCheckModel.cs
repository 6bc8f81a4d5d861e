/*
 * Holds two groups of objects, FriendApplyObjects and FriendApplyFinishedObjects, each set as an
 * array.
 */
using UnityEngine;

public class HomeInnerFriendCheckModel : MonoBehaviour
{
	public GameObject[] FriendApplyObjects;
	public GameObject[] FriendApplyFinishedObjects;
}
