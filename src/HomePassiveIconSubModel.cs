/*
 * Holds five state objects for a passive icon: PassiveIconOver, PassiveIConSel, PassiveIConFix,
 * PassiveIConBlack and PassiveIConAdd.
 */
using UnityEngine;

public class HomePassiveIconSubModel : MonoBehaviour
{
	public GameObject PassiveIconOver;	
	public GameObject PassiveIConSel;	
	public GameObject PassiveIConFix;	
	public GameObject PassiveIConBlack;
	public GameObject PassiveIConAdd;
}
