using UnityEngine;

/// <summary>
/// 属性ボタンを複数持つビュー
/// シーン上に配置
/// 
/// 利用箇所
/// /ELEMENT_BUTTON
/// ガチャ＞ステップいちガチャ
/// ガチャ＞スペシャルガチャ
/// </summary>
public class HomeGatyaElementButtonViewModel : MonoBehaviour
{
	/// <summary>
	/// One entry per element button. Array order sets which button is which element.
	/// </summary>
	public ElementButton[] ElementButtons;
	
}
