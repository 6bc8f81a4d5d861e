using UnityEngine;

/// <summary>
/// 使用するコイン
/// </summary>
[System.Serializable]
public class CoinText
{
	/// <summary>
	/// 単発の値段（表側）
	/// </summary>
	public tk2dTextMesh MainText;

	/// <summary>
	/// 単発の値段（影側）
	/// </summary>
	public tk2dTextMesh ShadowText;

	/// <summary>
	/// Writes the same string to the main text and the shadow text, so the two never show different
	/// values. Both references must be assigned, or the call throws a NullReferenceException.
	/// </summary>
	public void SetCoinText(string text)
	{
		MainText.text = text;
		ShadowText.text = text;
	}
}
