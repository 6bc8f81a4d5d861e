using UnityEngine;

/// <summary>
/// FriendList シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// </summary>
public class HomeFriendListViewModel : MonoBehaviour
{
	/// <summary>
	/// 各パネルのルートオブジェクト
	/// 遷移時は、表示する側が Active になる
	/// </summary>
	public HomeVariableModel VariableModel;
	
	/// <summary>
	/// 招待情報がなかったときに キャプションを映し出す親オブジェクト
	/// </summary>
	public GameObject NonFriendBar;
	
	/// <summary>
	/// Shows the friend count. It is a single text, unlike the paired text arrays used elsewhere.
	/// </summary>
	public tk2dTextMesh FriendNumberText;
}
