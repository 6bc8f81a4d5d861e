public partial class BoxManager
{
	/// <summary>
	/// ユニットソート属性辞書
	/// </summary>
	public enum AbilityFilterButtonType : int {

		PLUS_HP = 201,			// HPアップ 
		PLUS_ATK = 202,			// 攻撃力アップ 
		PLUS_REC = 203,			// 回復力アップ 
		PLUS_SOUL = 204,		// ソウルブーストアップ
		/// <summary>
		/// Members without a value count up from PLUS_SOUL = 204, so this is 205 and PLUS_SOUL_DARK
		/// is 224; inserting a member here shifts every later value.
		/// </summary>
		PLUS_HP_FIRE,			// HP強化
		PLUS_HP_WATER,
		PLUS_HP_WOOD,
		PLUS_HP_LIGHT,
		PLUS_HP_DARK,
		PLUS_ATK_FIRE,			// 攻撃強化
		PLUS_ATK_WATER,	
		PLUS_ATK_WOOD,
		PLUS_ATK_LIGHT,
		PLUS_ATK_DARK,
		PLUS_REC_FIRE,			// 回復強化
		PLUS_REC_WATER,
		PLUS_REC_WOOD,
		PLUS_REC_LIGHT,
		PLUS_REC_DARK,
		PLUS_SOUL_FIRE,			// ソウル強化
		PLUS_SOUL_WATER,
		PLUS_SOUL_WOOD,
		PLUS_SOUL_LIGHT,
		PLUS_SOUL_DARK,
		/// <summary>
		/// Given explicitly, so it stays 249 whatever is inserted above.
		/// </summary>
		ANTI_PARALYZE = 249		// 麻痺無効
	};
}
