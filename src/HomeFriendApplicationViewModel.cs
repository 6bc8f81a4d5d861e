using UnityEngine;

/// <summary>
/// FriendApplication シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// </summary>
public class HomeFriendApplicationViewModel : MonoBehaviour
{
	/// <summary>
	/// 各パネルのルートオブジェクト
	/// 遷移時は、表示する側が Active になる
	/// </summary>
	public HomeVariableModel VariableModel;
	
	/// <summary>
	/// 申請情報がなかったときに キャプションを映し出す親オブジェクト
	/// </summary>
	public GameObject NoFriendMessage;
}
