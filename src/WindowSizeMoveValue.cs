/*
 * Scale used to turn a height change into a root offset: the change divided by MoveWidth times
 * MoveTransformX, halved for each side.
 */
using System;
using UnityEngine;

[Serializable]
public class WindowSizeMoveValue
{
	public float MoveWidth;
	public float MoveTransformX;
	
}
