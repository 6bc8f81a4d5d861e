/*
 * Holds a single anchor object, YoriHimeModelAnchor, for the main home screen.
 */
using UnityEngine;

public class HomeMainHomeModel : MonoBehaviour {

	public GameObject YoriHimeModelAnchor;
}
