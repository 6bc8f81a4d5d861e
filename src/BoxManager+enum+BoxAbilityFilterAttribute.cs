public partial class BoxManager
{
    /// <summary>
	/// ユニットソート属性辞書
	/// </summary>
	public enum BoxAbilityFilterAttribute : int {

		/// <summary>
		/// The cast value is passed to ContainPassiveSkill, so these numbers must match passive
		/// skill IDs. Inserting an entry shifts every later value.
		/// </summary>
		PLUS_HP_3 = 1,			// HPアップ+3%
		PLUS_ATK_3,				// 攻撃力アップ +3%
		PLUS_REC_3,				// 回復力アップ +3%
		PLUS_SOUL_3,			// ソウルブーストアップ	+3%

		PLUS_HP_5_FIRE,			// HP強化		+5%	火
		PLUS_HP_5_WATER,		// HP強化		+5%	水
		PLUS_HP_5_WOOD,			// HP強化		+5%	木
		PLUS_HP_5_LIGHT,		// HP強化		+5%	光
		PLUS_HP_5_DARK,			// HP強化		+5%	闇

		PLUS_ATK_5_FIRE,		// 攻撃強化		+5%	火
		PLUS_ATK_5_WATER,		// 攻撃強化		+5%	水
		PLUS_ATK_5_WOOD,		// 攻撃強化		+5%	木
		PLUS_ATK_5_LIGHT,		// 攻撃強化		+5%	光
		PLUS_ATK_5_DARK,		// 攻撃強化		+5%	闇

		PLUS_REC_5_FIRE,		// 回復強化		+5%	火
		PLUS_REC_5_WATER,		// 回復強化		+5%	水
		PLUS_REC_5_WOOD,		// 回復強化		+5%	木
		PLUS_REC_5_LIGHT,		// 回復強化		+5%	光
		PLUS_REC_5_DARK,		// 回復強化		+5%	闇

		PLUS_SOUL_5_FIRE,		// ソウル強化	+5%	火
		PLUS_SOUL_5_WATER,		// ソウル強化	+5%	水
		PLUS_SOUL_5_WOOD,		// ソウル強化	+5%	木
		PLUS_SOUL_5_LIGHT,		// ソウル強化	+5%	光
		PLUS_SOUL_5_DARK,		// ソウル強化	+5%	闇

		PLUS_HP_5,				// HPアップ		+5%
		PLUS_ATK_5,				// 攻撃力アップ	+5%
		PLUS_REC_5,				// 回復力アップ	+5%
		PLUS_SOUL_5,			// ソウルブーストアップ	+5%

		PLUS_HP_10_FIRE,		// HP強化		+10%	火
		PLUS_HP_10_WATER,		// HP強化		+10%	水
		PLUS_HP_10_WOOD,		// HP強化		+10%	木
		PLUS_HP_10_LIGHT,		// HP強化		+10%	光
		PLUS_HP_10_DARK,		// HP強化		+10%	闇
			
		PLUS_ATK_10_FIRE,		// 攻撃強化		+10%	火
		PLUS_ATK_10_WATER,		// 攻撃強化		+10%	水
		PLUS_ATK_10_WOOD,		// 攻撃強化		+10%	木
		PLUS_ATK_10_LIGHT,		// 攻撃強化		+10%	光
		PLUS_ATK_10_DARK,		// 攻撃強化		+10%	闇
			
		PLUS_REC_10_FIRE,		// 回復強化		+10%	火
		PLUS_REC_10_WATER,		// 回復強化		+10%	水
		PLUS_REC_10_WOOD,		// 回復強化		+10%	木
		PLUS_REC_10_LIGHT,		// 回復強化		+10%	光
		PLUS_REC_10_DARK,		// 回復強化		+10%	闇
			
		PLUS_SOUL_10_FIRE,		// ソウル強化	+10%	火
		PLUS_SOUL_10_WATER,		// ソウル強化	+10%	水
		PLUS_SOUL_10_WOOD,		// ソウル強化	+10%	木
		PLUS_SOUL_10_LIGHT,		// ソウル強化	+10%	光
		PLUS_SOUL_10_DARK,		// ソウル強化	+10%	闇

		/// <summary>
		/// The +20% attack entries follow this one, so they must stay after it to keep their IDs.
		/// </summary>
		ANTI_PARALYZE,			// 麻痺無効
		PLUS_ATK_20_FIRE,		// 攻撃強化		+20%	火
		PLUS_ATK_20_WATER,		// 攻撃強化		+20%	水
		PLUS_ATK_20_WOOD,		// 攻撃強化		+20%	木
		PLUS_ATK_20_LIGHT,		// 攻撃強化		+20%	光
		PLUS_ATK_20_DARK,		// 攻撃強化		+20%	闇
	};
}
