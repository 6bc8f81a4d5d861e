using UnityEngine;

/// <summary>
/// FriendSearch シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// </summary>
public class HomeFriendSearchViewModel : MonoBehaviour
{
	/// <summary>
	/// 自分のフレンドIDテキスト
	/// </summary>
	public tk2dTextMesh UserID;
	
	/// <summary>
	/// 友達申請時に入力するフレンドIDテキスト
	/// </summary>
	public tk2dTextMesh FriendID;
	
	/// <summary>
	/// フレンドIDを入力テキストオブジェクトのボタン
	/// </summary>
	public tk2dButton FriendIDButton;
}
