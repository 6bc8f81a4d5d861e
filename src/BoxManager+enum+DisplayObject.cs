public partial class BoxManager
{
	/// <summary>
	/// Boxが使用している表示オブジェクトの種類
	/// </summary>
	public enum DisplayObject : int{
		DisplayObjectNone				= 0,					// なし
		/// <summary>
		/// Each member from here occupies a single bit, so they can be OR-ed into one mask; for
		/// example Using | CostOver is 1 | 16 = 17, and a flag is tested with (mask &amp; flag) !=
		/// 0.
		/// </summary>
		DisplayObjectUsing				= (0x01 << 0),			// モンスター表示が使用されている
		DisplayObjectUsingTeamMain		= (0x01 << 1),			// モンスター表示がチームで使用されている
		DisplayObjectUsingTeamSub		= (0x01 << 2),			// モンスター表示がチームサブで使用されている
		DisplayObjectUsingHelper		= (0x01 << 3),			// ヘルパーで使用している
		DisplayObjectCostOver			= (0x01 << 4),			// コストオーバー
		DisplayObjectSaleObject			= (0x01 << 5),			// 売却オブジェクト
		DisplayObjectExemptObject		= (0x01 << 6),			// 売却除外オブジェクト
		DisplayObjectFavoriteObject		= (0x01 << 7),			// お気に入りオブジェクト
		DisplayObjectSaleCount			= (0x01 << 8),			// 売却対象数
		DisplayObjectHideShadow			= (0x01 << 9),			// 影の表示を隠す
		DisplayObjectStatusPlate		= (0x01 << 10),			// ステータスのプレートを表示
		DisplayObjecStatusString		= (0x01 << 11),			// ステータスの文字列を表示
		DisplayObjectNewObject			= (0x01 << 12),			// 新規オブジェクトの表示
		DisplayObjectFavoriteIcon		= (0x01 << 13),			// お気に入りのアイコン
		DisplayObjectRareRoot			= (0x01 << 14),			// レアリティ表示
		DisplayObjectPlusStatus			= (0x01 << 15),			// 加算値表示
		DisplayObjectEvoltionable		= (0x01 << 16),			// 進化可能表示
		DisplayObjectGodPawLevel		= (0x01 << 17),			// 神掌段階表示
		DisplayObjectTypeIcon			= (0x01 << 18),			// 種族アイコン
		DisplayObjectSelectEffect		= (0x01 << 19),			// 選択時のエフェクト
		
		/// <summary>
		/// At -1 every bit is set in two's complement, so (flag &amp; DisplayObject_) is non-zero
		/// for every flag above; it cannot act as a separate flag.
		/// </summary>
		DisplayObject_					= -1,					// コピペ用
	};
}
