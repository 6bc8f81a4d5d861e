using UnityEngine;

/// <summary>
/// Effect objects assigned in the Inspector.
/// </summary>
public class AdventureEffectModel : MonoBehaviour {
	
	/// <summary>
	/// 演出用のエフェクト
	/// </summary>
	public GameObject[] AdventureEffects;
}
