/*
 * Holds an array of page objects and one arrow object.
 */
using UnityEngine;

public class HomePageInfoModel : MonoBehaviour {
	
	public GameObject[] PageObject;
	public GameObject Arrow;
}
