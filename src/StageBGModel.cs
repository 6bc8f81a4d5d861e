/*
 * Holds the background material, a speed value and two acceleration values.
 */
using UnityEngine;

/// <summary>
/// ステージ背景テクスチャのモデル
/// </summary>
public class StageBGModel : MonoBehaviour 
{
	public Material BGMaterial;

	public float Speed;

	// 加速処理の情報
	public float AcceleratorSpeed;
    public float AcceleratorSecond;
}
