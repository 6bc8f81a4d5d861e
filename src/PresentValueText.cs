/*
 * Serializable pair of a root object and the texts showing a present count.
 */
using UnityEngine;

/// <summary>
/// プレゼントの数を表示する
/// </summary>
[System.Serializable]
public class PresentValueText
{
	public GameObject Root;
	public tk2dTextMesh[] ValueTexts;
}
