/*
 * Holds eight icon GameObjects for an option screen, each assigned in the inspector.
 */
using UnityEngine;

public class Option01ViewModel : MonoBehaviour
{
	public GameObject FriendIcon;
	public GameObject GoogleIcon;
	public GameObject IOSIcon;
	public GameObject ReviewIcon;
	public GameObject MangaOneIcon;
	public GameObject DALTALORIcon;
	public GameObject DataInheritingIcon;
	public GameObject ContanctUsIcon;
}
