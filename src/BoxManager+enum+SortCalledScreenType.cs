public partial class BoxManager
{
	/// <summary>
	/// ソート画面を呼び出したことによるのソート画面の種類
	/// </summary>
	public enum SortCalledScreenType
	{
		UnitBox = 0,	// ユニット一覧
		UnitOrganize,	// ユニット編成
		HelperSet,		// ヘルパー編成
		MaterialSelect,	// 素材選択
		
		/// <summary>
		/// Must stay last: it is the number of screens and the upper bound of the loop in
		/// BoxInitialize.
		/// </summary>
		Count
	};
}
