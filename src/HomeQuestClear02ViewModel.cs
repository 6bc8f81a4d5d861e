using UnityEngine;

/// <summary>
/// ステージをクリアしたときの
/// ドロップアイテムを表示するビュー
/// クエストクリア01の次はこのビュー
/// </summary>
public class HomeQuestClear02ViewModel : MonoBehaviour
{
    /// <summary>
    /// Animation names and sound triggers for drops. Units and items have separate sound triggers.
    /// </summary>
    public string[] AnimationNames;
    public AnimationSoundTrigger[] DropUnitSoundTriggers;
    public AnimationSoundTrigger[] DropItemSoundTriggers;

	/// <summary>
	/// ステージ名
	/// </summary>
	public tk2dTextMesh[] QuestName;
	
	/// <summary>
	/// ポイント
	/// </summary>
	public tk2dTextMesh[] SalePoint;
	
	/// <summary>
	/// 強化素材売却コイン
	/// </summary>
	public tk2dTextMesh[] SaleMoney;
	
	/// <summary>
	/// ドロップしたユニットの情報
	/// </summary>
	public GachaUnitObject[] DropUnitObjects;
	
	/// <summary>
	/// ドロップしたアイテム情報
	/// </summary>
	public DropItemObject[] DropItemObjects;	
	
	/// <summary>
	/// ボタンのオブジェクト
	/// </summary>
	public GameObject ButtonObj;
	
	/// <summary>
	/// Frames for the unit slots and the item slots.
	/// </summary>
	public GameObject[] UnitFrames;
	public GameObject[] ItemFrames;
	
	public GameObject NoGetUnitMessage;
	
	public GameObject NoGetItemMessage;
	
}
