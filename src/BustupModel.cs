using UnityEngine;

/// <summary>
/// Sprite and renderer references set in the Inspector.
/// </summary>
public class BustupModel : MonoBehaviour {
	/// <summary>
	///異なる表情カット
	/// ここで設定した番号をCreate,Deleteで参照
	/// </summary>
	public tk2dSprite Sprite;
	public MeshRenderer Mesh;
}
