using UnityEngine;

/// <summary>
/// ニュースウィンドウの本文画面のビューモデル
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /NEWS_CONTENT
/// ホーム＞お知らせ
/// </summary>
public class HomeNewsContentViewModel : MonoBehaviour
{
	/// <summary>
	/// 各パネルのルートオブジェクト
	/// 遷移時は、表示する側が Active になる
	/// </summary>
	public GameObject PanelRoot;
	/// <summary>
	/// One object per news kind. It is presumably indexed in the same order as NoticeTexts.
	/// </summary>
	public GameObject[] PanelKind;
	
	/// <summary>
	/// 「お知らせ」画面内のカテゴリにある文言を格納
	/// インデックス順に対応
	/// 0 = 「お知らせ」
	/// 1 = 「メンテナンス」
	/// 2 = 「不具合情報」
	/// </summary>
	public tk2dTextMesh[] NoticeTexts;
	
	/// <summary>
	/// 更新日時を格納するテキストオブジェクト
	/// </summary>
	public tk2dTextMesh[] UpdatedDateTexts;
	
	/// <summary>
	/// 本文を格納するテキストオブジェクト
	/// </summary>
	public tk2dTextMesh BodyText;
	
	/// <summary>
	/// 影の文字を再現するテキストオブジェクト
	/// </summary>
	public tk2dTextMesh[] ShadowBodyTexts;
	
	/// <summary>
	/// イベントバナー出現アンカー
	/// </summary>
	public GameObject BannerAnchor;
	
	/// <summary>
	/// お知らせ時のバナーの面積
	/// </summary>
	public GameObject InformationBannerBase;
	
	/// <summary>
	/// イベント時のバナーの面積
	/// </summary>
	public GameObject EventBannerBase;
}
