/*
 * Lists inner screen entries, each pairing a base screen and a move screen object with a state ID.
 */
using UnityEngine;

public class HomeWindowInnerPrefabsModel : MonoBehaviour
{
	
	[System.Serializable]
	public struct HomeInnnerScreenStatus
	{
		public GameObject BaseScreen;
		public GameObject MoveScreen;
		public int StateID;
	}
	
	public HomeInnnerScreenStatus[] Prefabs;
}
