using UnityEngine;

/// <summary>
/// メッセージ画面のビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /MAIL_MESSAGE
/// ホーム＞メールボックス＞メッセージ
/// </summary>
public class HomeMailBodyTextViewModel : MonoBehaviour
{
	/// <summary>
	/// タイトル文
	/// </summary>
	public tk2dTextMesh[] Title;
	
	/// <summary>
	/// 更新日時
	/// </summary>
	public tk2dTextMesh[] UpdatedText;
	
	/// <summary>
	/// 本文
	/// </summary>
	public tk2dTextMesh BodyText;
	
	/// <summary>
	/// ReceiveOn and ReceiveOff are two states of the receive button. Only one of them is meant to
	/// be active at a time.
	/// </summary>
	public tk2dButton ReceiveButton;
	public GameObject ReceiveOn;
	public GameObject ReceiveOff;
	
	/// <summary>
	/// Anchors for the units and items attached to the mail. Each list is indexed by its own
	/// attachment slot.
	/// </summary>
	public GameObject[] UnitAnchors;
	public GameObject[] ItemAnchors;
	
	
	

	/// <summary>
	/// One PresentValueText per present slot. Each pairs a root with the texts that show the
	/// amount.
	/// </summary>
	public PresentValueText[] PresentValueModel;
}
