public partial class BoxManager
{
	/// <summary>
	/// ユニットソート属性辞書
	/// </summary>
	public enum BoxFilterAttribute : int {
		/// <summary>
		/// ExecFilter selects groups by these numeric ranges; keep each group contiguous.
		/// </summary>
		Fire	= 101,			// 火
		Water,					// 水
		Leaf,					// 木	
		Shine,					// 光	
		Dark,					// 闇	
		Assult	= 106,			// 体	
		Blow,					// 刃	
		Slash,					// 弾	
		Create	= 109,			// 創心
		Death,					// 冥頭
		NinetyNine,				// 九十九
		Dragon,					// 龍脈	
		Amuse,					// 遊泳	
		Berserk,				// 暴君	
		Godlike,				// 神掌	
		Mystic					// 幻想
	};
}
