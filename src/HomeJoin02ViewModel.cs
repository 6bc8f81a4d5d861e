using UnityEngine;

/// <summary>
/// Join_02シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// </summary>
public class HomeJoin02ViewModel : MonoBehaviour
{
	/// <summary>
	/// 押せるスロットアイコン
	/// </summary>
	public GameObject[] PassiveIconSelectSlotAnchors;
	
	/// <summary>
	/// 変数
	/// </summary>
	public HomeVariableModel VariableObject;
	
	/// <summary>
	/// セットされたパッシブスキルがない時に出現するオブジェクト
	/// </summary>
	public GameObject NonSetPassiveSkill;
}
