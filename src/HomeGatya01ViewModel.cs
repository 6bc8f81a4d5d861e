using UnityEngine;

/// <summary>
/// Gatya_01 シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /GATYA_01
/// ホーム＞ガチャ
/// </summary>
public class HomeGatya01ViewModel : MonoBehaviour
{
	/// <summary>
	/// Gっちゃ
	/// </summary>
	public GameObject GodGacha;
	
	/// <summary>
	/// Session
	/// </summary>
	public GameObject EventSession;
	/// <summary>
	/// Story
	/// </summary>
	public GameObject SpecialGacha;
	
	/// <summary>
	/// 特別ガチャの画像を格納するアンカー
	/// </summary>
	public GameObject SpecialBannerAnchor;

	/// <summary>
	/// 特別ガチャ終了時にアクティブになるオブジェクト
	/// </summary>
	public GameObject SpecialClosedObject;
	
	/// <summary>
	/// 特別ガチャ開催期間を表示するパネルのオブジェクト
	/// </summary>
	public PeriodPanelObject SpecialEventPeriod;
	
	/// <summary>
	/// The sprite for the special gacha banner. It sits under SpecialBannerAnchor.
	/// </summary>
	public tk2dBaseSprite SpecialGachaSprite;
	
	/// <summary>
	/// One sprite per story gacha banner. The number of elements sets how many banners can be
	/// shown.
	/// </summary>
	public tk2dBaseSprite[] StoryGachaSprite;
	
	/// <summary>
	/// Uses the same period panel layout as SpecialEventPeriod, but for the general banner.
	/// </summary>
	public PeriodPanelObject BannerPeriod;
}

/// <summary>
/// Serializable so the Inspector can edit these fields inline. It is a grouping of references, not
/// a component.
/// </summary>
[System.Serializable]
public class PeriodPanelObject
{
	/// <summary>
	/// ガチャ期間を知らせるプレート
	/// </summary>
	public GameObject PeriodPlate;
	
	/// <summary>
	/// ガチャ期間を知らせるテキスト
	/// </summary>
	public tk2dTextMesh PeriodDateText;
	
	/// <summary>
	/// ガチャ期間を知らせるテキスト
	/// </summary>
	public tk2dTextMesh PeriodTimeText;
}
