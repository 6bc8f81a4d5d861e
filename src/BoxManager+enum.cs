public partial class BoxManager
{
	/// <summary>
	/// ボックスのモンスター情報のがどのように状態になっているか
	/// </summary>
	public enum BoxMonsterState : int {
		/// <summary>
		/// Bit flags combined with OR in the state getters; keep each value a single distinct bit.
		/// </summary>
		None			= 0,				// 情報なし
		Sale			= (0x01 << 0),		// 売却
		Team			= (0x01 << 1),		// チーム
		CostOver		= (0x01 << 2),		// コストオーバー
		Favorite		= (0x01 << 3),		// お気に入り
		Exempt			= (0x01 << 4),		// 売却対象外
		Helper			= (0x01 << 5),		// ヘルパー
		Select			= (0x01 << 6),		// 素材選択
		Level			= (0x01 << 7),		// レベル
		TeamSub			= (0x01 << 8),		// サブチーム
	}
}
