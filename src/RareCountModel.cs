/*
 * Holds one array of objects, RareObject, set in the inspector.
 */
using UnityEngine;

public class RareCountModel : MonoBehaviour {

	public GameObject[] RareObject;
}
