/*
 * Holds a tk2dSprite and a list of sprite names for it.
 */
using UnityEngine;

public class RaceChangeModel : MonoBehaviour {
	public tk2dSprite Sprite;
	public string[] SpriteNames;
}
