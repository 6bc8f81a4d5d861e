/*
 * Holds the YoriHime and ship model anchor objects for the main quest screen.
 */
using UnityEngine;

public class HomeMainQuestModel : MonoBehaviour {
	
	public GameObject YoriHimeModelAnchor;
	public GameObject ShipModelAnchor;
}
