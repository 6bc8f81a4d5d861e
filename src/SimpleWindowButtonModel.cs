/*
 * Holds the child buttons of a simple window.
 */
using UnityEngine;

public class SimpleWindowButtonModel : MonoBehaviour
{
	public tk2dButton[] Buttons;			/** 子の Button*/
}
