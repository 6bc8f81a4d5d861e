using UnityEngine;

/// <summary>StageHealthStatusIconFactory
/// [en] Generate icons that are displayed when the state abnormality of Player or monster
/// [ja] PlayerやモンスターのHP状態異常時に表示されるアイコンを生成
/// </summary>
public class StageHealthStatusIconFactory : AbstractManager<StageHealthStatusIconFactory>
{
	public enum IconKind
	{
		None,
		DefDown,
		EnhanceDef,	// def↑
		EnhanceDef_Fire,	// def↑
		EnhanceDef_Water,	// def↑
		EnhanceDef_Wood,	// def↑
		EnhanceDef_Light,	// def↑
		EnhanceDef_Dark,	// def↑
		Paralyze,	// Shibi
		Poison,	// Poison
		EnhanceAtk,	// Atk↑
		EnhanceAtk_Fire,	// Atk↑
		EnhanceAtk_Water,	// Atk↑
		EnhanceAtk_Wood,	// Atk↑
		EnhanceAtk_Light,	// Atk↑
		EnhanceAtk_Dark,	// Atk↑
		EnhanceAtk_Type1,	// Atk↑
		EnhanceAtk_Type2,	// Atk↑
		EnhanceAtk_Type3,	// Atk↑
		EnhanceAtk_Type4,	// Atk↑
		EnhanceAtk_Type5,	// Atk↑
		EnhanceAtk_Type6,	// Atk↑
		EnhanceAtk_Type7,	// Atk↑
		EnhanceAtk_Type8,	// Atk↑
		EnhanceAtk_Zan,	// Atk↑
		EnhanceAtk_Tsuki,	// Atk↑
		EnhanceAtk_Da,	// Atk↑
		ReiryokuUp,	// hp up
		DropUp_Fire,	// Dorop↑
		DropUp_Water,	// Dorop↑
		DropUp_Wood,	// Dorop↑
		DropUp_Light,	// Dorop↑
		DropUp_Dark,	// Dorop↑
		Recover,	// Recover
		EnhanceHeal,
		EnhanceHeal_Fire,
		EnhanceHeal_Water,
		EnhanceHeal_Wood,
		EnhanceHeal_Light,
		EnhanceHeal_Dark,
		EnhanceHeal_Type1,
		EnhanceHeal_Type2,
		EnhanceHeal_Type3,
		EnhanceHeal_Type4,
		EnhanceHeal_Type5,
		EnhanceHeal_Type6,
		EnhanceHeal_Type7,
		EnhanceHeal_Type8,
		EnhanceHeal_Zan,
		EnhanceHeal_Tsuki,
		EnhanceHeal_Da,
		DamageDrain,	// Drain
		DamageDrain_Fire,	// Fire Drain
		DamageDrain_Water,
		DamageDrain_Wood,
		DamageDrain_Light,
		DamageDrain_Dark,
		BlockHealthAbnormal,	// Meditation state
		EnemyTurnShort,
		AttackDown,	// Atk↓
		DisableBomb,	// Not Bomb
		CounterAttack,	// And counterattack state
		DisableSkillPoint,
		DisableFeverPoint,
		EnhanceBomb,

		// Ranges the skill code offsets from; they share the sprites of the existing ranges.
		AtPlus_Top = EnhanceAtk_Fire,
		CatkUpT_Top = EnhanceAtk_Fire,
		CatkUpH_Top = EnhanceHeal_Fire,
		CatkUpAbnormal = EnhanceAtk,
		RedUp_Top = DropUp_Fire,
		AtPlusT_Top = EnhanceHeal_Fire,
		AtPlusH_Top = EnhanceHeal_Fire,
		AtPlusAbnormal = EnhanceHeal,
		PlayerEnhanceAtkFire = EnhanceAtk_Fire,
		PlayerRepairFire = DamageDrain_Fire,
	}

	/// <summary>
	/// Indexed by IconKind, so each entry must sit at the position of its enum member; adding a
	/// kind means inserting its sprite name at the matching index.
	/// </summary>
	public string[] IconSpriteName_3rd = new string[]
	{
		string.Empty,	// None
		"icon_dfdown",	// DefDown
		"icon_enhance_def",	// EnhanceDef
		"icon_enhance_def_hi",	// EnhanceDef_Fire
		"icon_enhance_def_mizu",	// EnhanceDef_Water
		"icon_enhance_def_ki",	// EnhanceDef_Wood
		"icon_enhance_def_niti",	// EnhanceDef_Light
		"icon_enhance_def_tuki",	// EnhanceDef_Dark
		"icon_mahi",	// Paralyze
		"icon_poison",	// Poison
		"icon_enhance_atk",	// EnhanceAtk
		"icon_enhance_atk_hi",	// EnhanceAtk_Fire
		"icon_enhance_atk_mizu",	// EnhanceAtk_Water
		"icon_enhance_atk_ki",	// EnhanceAtk_Wood
		"icon_enhance_atk_niti",	// EnhanceAtk_Light
		"icon_enhance_atk_tuki",	// EnhanceAtk_Dark
		"icon_enhance_tipe_souzousin",	// EnhanceAtk_Type1
		"icon_enhance_tipe_sinigami",	// EnhanceAtk_Type2
		"icon_enhance_tipe_tukumogami",	// EnhanceAtk_Type3
		"icon_enhance_tipe_ryuujin",	// EnhanceAtk_Type4
		"icon_enhance_tipe_wajin",	// EnhanceAtk_Type5
		"icon_enhance_tipe_aragami",	// EnhanceAtk_Type6
		"icon_enhance_tipe_genjinsin",	// EnhanceAtk_Type7
		"icon_enhance_tipe_ayakasigami",	// EnhanceAtk_Type8
		"icon_enhance_zan",	// EnhanceAtk_Zan
		"icon_enhance_totu",	// EnhanceAtk_Tsuki
		"icon_enhance_da",	// EnhanceAtk_Da
		"icon_reiryokuup",	// ReiryokuUp
		"icon_dropup_hi",	// DropUp_Fire
		"icon_dropup_mizu",	// DropUp_Water
		"icon_dropup_ki",	// DropUp_Wood
		"icon_dropup_niti",	// DropUp_Light
		"icon_dropup_tuki",	// DropUp_Dark
		"icon_hp_jidou",	// Recover
		"icon_enhance_heal",	// EnhanceHeal
		"icon_enhance_heal_hi",	// EnhanceHeal_Fire
		"icon_enhance_heal_mizu",	// EnhanceHeal_Water
		"icon_enhance_heal_ki",	// EnhanceHeal_Wood
		"icon_enhance_heal_niti",	// EnhanceHeal_Light
		"icon_enhance_heal_tuki",	// EnhanceHeal_Dark
		"icon_enhance_tipe_souzousin_heal",	// EnhanceHeal_Type1
		"icon_enhance_tipe_sinigami_heal",	// EnhanceHeal_Type2
		"icon_enhance_tipe_tukumogami_heal",	// EnhanceHeal_Type3
		"icon_enhance_tipe_ryuujin_heal",	// EnhanceHeal_Type4
		"icon_enhance_tipe_wajin_heal",	// EnhanceHeal_Type5
		"icon_enhance_tipe_aragami_heal",	// EnhanceHeal_Type6
		"icon_enhance_tipe_genjinsin_heal",	// EnhanceHeal_Type7
		"icon_enhance_tipe_ayakasigami_heal",	// EnhanceHeal_Type8
		"icon_enhance_zan_heal",	// EnhanceHeal_Zan
		"icon_enhance_totu_heal",	// EnhanceHeal_Tsuki
		"icon_enhance_da_heal",	// EnhanceHeal_Da
		"icon_drain",	// DamageDrain
		"icon_drain_hi",	// DamageDrain_Fire
		"icon_drain_mizu",	// DamageDrain_Water
		"icon_drainl_ki",	// DamageDrain_Wood
		"icon_drain_niti",	// DamageDrain_Light
		"icon_drain_tuki",	// DamageDrain_Dark
		"icon_mukou",	// BlockHealthAbnormal
		"icon_turn",	// EnemyTurnShort
		"icon_enhance_atkdown",	// AttackDown
		"icon_bomb",	// DisableBomb
		"icon_counter",	// CounterAttack
		"icon_skill",	// DisableSkillPoint
		"icon_reiryoku_mukou",	// DisableFeverPoint
		"icon_spirit_up",	// EnhanceBomb
		"icon_spirit",	// EnhanceBombIcon2
		"icon_enhance_zan2",	// EnhanceBombIcon3
	};

	/// <summary>
	/// Index equals the digit shown, 0 through 9.
	/// </summary>
	public string[] IconCountSpriteName = new string[]
	{
		"skill_icon_c0",	// ForTenPeople
		"skill_icon_c1",
		"skill_icon_c2",
		"skill_icon_c3",
		"skill_icon_c4",
		"skill_icon_c5",
		"skill_icon_c6",
		"skill_icon_c7",
		"skill_icon_c8",
		"skill_icon_c9",
	};

	// Knowledge of many of the icon
	public string[] GetIconSpriteNameTable()
	{
		// Returns the array itself, so callers that change it also change the table here.
		return this.IconSpriteName_3rd;
	}
}
