/*
 * Holds ten select frame objects, five for main slots and five for sub slots, each in its own
 * numbered field rather than an array.
 */
using UnityEngine;

public class HomeTeamUnitSelectFrame : MonoBehaviour
{
	
	public GameObject SelectFrameMain1_Object;
	public GameObject SelectFrameMain2_Object;
	public GameObject SelectFrameMain3_Object;
	public GameObject SelectFrameMain4_Object;
	public GameObject SelectFrameMain5_Object;
	public GameObject SelectFrameSub1_Object;
	public GameObject SelectFrameSub2_Object;
	public GameObject SelectFrameSub3_Object;
	public GameObject SelectFrameSub4_Object;
	public GameObject SelectFrameSub5_Object;
}
