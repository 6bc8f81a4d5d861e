public partial class BoxManager
{
	/// <summary>
	/// ユニットソート
	/// </summary>
	public enum BoxSortType : int {
		/// <summary>
		/// Stored per screen in UnitSortParameter.
		/// </summary>
		Sort = 0,		// ソート
		Filter,			// フィルタ
		AbilityFilter,	// アビリティフィルタ
	}
}
