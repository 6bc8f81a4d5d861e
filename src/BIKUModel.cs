/*
 * Holds animator trigger names, plus positions in that array for the drop-in, money-drop and
 * unit-get animations.
 */
using UnityEngine;

public class BIKUModel : MonoBehaviour
{
	public string[]		TriggerName;				/** 各アニメートリガー */

	public int			DropINAnimationTriggerNum;	//!< ドロップインアニメートリガー番号
	public int			KinsuDropAnimationTriggerNum;	//!< 金銭ドロップアニメートリガー番号
	public int			UnitGetAnimationTriggerNum;	//!< 入手時アニメートリガー番号
}
