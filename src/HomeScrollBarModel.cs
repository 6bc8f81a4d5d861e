/*
 * Holds a scroll bar, its background, and start and end position objects.
 */
using UnityEngine;

public class HomeScrollBarModel : MonoBehaviour {
	public GameObject Bar;
	public GameObject BarBG;
	public GameObject StartPos;
	public GameObject EndPos;
}
