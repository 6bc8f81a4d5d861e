/*
 * Holds one enemy placement row for a quest, copied from one of five master record types: main
 * quest, daily ranking, period ranking, weekday and special event. Each constructor reads the same
 * core columns from its master: identity, group, appearance rate, unit id, level, size, boss flag,
 * drop and selection priorities, and grid coordinates. The constructors differ only in the two
 * point-group IDs. After construction nothing in the class assigns the private fields again, so an
 * instance only reads out what its master held when it was built.
 */
using UnityEngine;

public class QuestEnemyInfo {
    private int m_id;							//!< Id.
	private int m_group_id;					//!< グループID.
	private int m_appearance_rate;				//!< 登場率.
	private int m_enemy_unit_masters_id;		//!< 敵ユニットマスターID.
	private int m_level;						//!< レベル値.
	private int m_size;						//!< サイズ.

	/// <summary>
	/// Both coordinates start at 0, but every constructor overwrites them from its master, so the
	/// initializers only matter if a new constructor leaves them out.
	/// </summary>
	private int m_coordinate_longitudinal = 0;		//!< 配置座標_縦.
	private int m_coordinate_beside = 0;		//!< 配置座標_横.

	private int m_boss_flag;					//!< ボス属性フラグ.

	/// <summary>
	/// This field and the next are filled from two different master columns,
	/// DropUnitLotteryPriority and DropLotteryPriorityUnit, and have separate getters, so a mapping
	/// change must keep each paired with its own column.
	/// </summary>
	private int m_drop_unit_lottery_priority;			//!< ドロップ抽選優先度_ユニット.
	private int m_drop_lottery_priority_unit;			//!< ドロップ抽選優先度_ユニット.
	private int m_drop_lottery_priority_item;			//!< ドロップ抽選優先度_アイテム.
	private int m_drop_lottery_priority_blank;			//!< ドロップ抽選優先度_空.
	
	/// <summary>
	/// The four unit slot priorities, the four plus-priority values and the three item slot
	/// priorities are copied as raw integers; no method here sums or normalizes them.
	/// </summary>
	private int m_priority_unit_slot01;				//!< ユニット選出優先度_スロット01.
	private int m_priority_unit_slot02;				//!< ユニット選出優先度_スロット02.
	private int m_priority_unit_slot03;				//!< ユニット選出優先度_スロット03.
	private int m_priority_unit_slot04;				//!< ユニット選出優先度_スロット04.
	private int m_plus_priority_hp;					//!< ユニット選出優先度_加算優先度HP.
	private int m_plus_priority_attack;				//!< ユニット選出優先度_加算優先度攻撃.
	private int m_plus_priority_recovery;				//!< ユニット選出優先度_加算優先度回復.
	private int m_plus_priority_blank;					//!< ユニット選出優先度_加算優先度空.
	
	private int m_priority_item_slot01;				//!< アイテム選出優先度_スロット01.
	private int m_priority_item_slot02;				//!< アイテム選出優先度_スロット02.
	private int m_priority_item_slot03;				//!< アイテム選出優先度_スロット03.
	
	/// <summary>
	/// None of the five constructors assigns this field or m_description, so CancelFlag always
	/// reads 0 and Description always returns the field initializer.
	/// </summary>
	private int m_cancel_flag;							//!< 中止フラグ.
	private string m_description = "";					//!< 説明.

	/// <summary>
	/// Unlike the accumulation group ID, this ID is kept as a string. The main quest constructor
	/// does not set it, so main quest instances keep the initial "0".
	/// </summary>
	private string m_enemy_unit_renewal_point_group_masters_id = "0";	//!< 敵の獲得ポイント一新範囲グループID.
	/// <summary>
	/// Main quest instances keep the default 0. Weekday and special event instances set 0
	/// explicitly. Only the daily and period ranking constructors copy a value from their masters.
	/// </summary>
	private int m_enemy_unit_accumulation_point_group_masters_id;			//!< 敵の獲得ポイント累計範囲グループID.

    //Quest
    public QuestEnemyInfo(MainQuestEnemiesMasters Master)
    {
        // Copies the shared columns only; neither point-group ID is assigned, so both keep their
        // field initializers.
        m_id = Master.Id;
        m_group_id = Master.GroupId;
        m_appearance_rate = Master.AppearanceRate;
        m_enemy_unit_masters_id = Master.EnemyUnitMastersId;
        m_level = Master.Level;
        m_size = Master.Size;
        m_boss_flag = Master.BossFlag;
        m_drop_unit_lottery_priority = Master.DropUnitLotteryPriority;
        m_drop_lottery_priority_unit = Master.DropLotteryPriorityUnit;
        m_drop_lottery_priority_item = Master.DropLotteryPriorityItem;
        m_drop_lottery_priority_blank = Master.DropLotteryPriorityBlank;
        m_priority_item_slot01 = Master.PriorityItemSlot01;
        m_priority_item_slot02 = Master.PriorityItemSlot02;
        m_priority_item_slot03 = Master.PriorityItemSlot03;
        m_priority_unit_slot01 = Master.PriorityUnitSlot01;
        m_priority_unit_slot02 = Master.PriorityUnitSlot02;
        m_priority_unit_slot03 = Master.PriorityUnitSlot03;
        m_priority_unit_slot04 = Master.PriorityUnitSlot04;
        m_plus_priority_attack = Master.PlusPriorityAttack;
        m_plus_priority_hp = Master.PlusPriorityHp;
        m_plus_priority_blank = Master.PlusPriorityBlank;
        m_plus_priority_recovery = Master.PlusPriorityRecovery;
        m_coordinate_longitudinal = Master.CoordinateLongitudinal;
        m_coordinate_beside = Master.CoordinateBeside;
    }

    //DailyRanking
    public QuestEnemyInfo(DailyRankingQuestEnemiesMasters Master)
    {
        // The daily and period ranking constructors are the only ones that copy both point-group
        // IDs from their masters.
        m_id = Master.Id;
        m_group_id = Master.GroupId;
        m_appearance_rate = Master.AppearanceRate;
        m_enemy_unit_masters_id = Master.EnemyUnitMastersId;
        m_level = Master.Level;
        m_size = Master.Size;
        m_boss_flag = Master.BossFlag;
        m_drop_unit_lottery_priority = Master.DropUnitLotteryPriority;
        m_drop_lottery_priority_unit = Master.DropLotteryPriorityUnit;
        m_drop_lottery_priority_item = Master.DropLotteryPriorityItem;
        m_drop_lottery_priority_blank = Master.DropLotteryPriorityBlank;
        m_priority_item_slot01 = Master.PriorityItemSlot01;
        m_priority_item_slot02 = Master.PriorityItemSlot02;
        m_priority_item_slot03 = Master.PriorityItemSlot03;
        m_priority_unit_slot01 = Master.PriorityUnitSlot01;
        m_priority_unit_slot02 = Master.PriorityUnitSlot02;
        m_priority_unit_slot03 = Master.PriorityUnitSlot03;
        m_priority_unit_slot04 = Master.PriorityUnitSlot04;
        m_plus_priority_attack = Master.PlusPriorityAttack;
        m_plus_priority_hp = Master.PlusPriorityHp;
        m_plus_priority_blank = Master.PlusPriorityBlank;
        m_plus_priority_recovery = Master.PlusPriorityRecovery;
        m_enemy_unit_renewal_point_group_masters_id = Master.EnemyUnitRenewalPointGroupMastersId;
        m_enemy_unit_accumulation_point_group_masters_id = Master.EnemyUnitAccumulationPointGroupMastersId;
        m_coordinate_longitudinal = Master.CoordinateLongitudinal;
        m_coordinate_beside = Master.CoordinateBeside;
    }

    //PeriodRanking
    public QuestEnemyInfo(PeriodRankingQuestEnemiesMasters Master)
    {
        // The body matches the daily ranking constructor line for line; a column added to the
        // class has to be copied in all five constructors to stay consistent.
        m_id = Master.Id;
        m_group_id = Master.GroupId;
        m_appearance_rate = Master.AppearanceRate;
        m_enemy_unit_masters_id = Master.EnemyUnitMastersId;
        m_level = Master.Level;
        m_size = Master.Size;
        m_boss_flag = Master.BossFlag;
        m_drop_unit_lottery_priority = Master.DropUnitLotteryPriority;
        m_drop_lottery_priority_unit = Master.DropLotteryPriorityUnit;
        m_drop_lottery_priority_item = Master.DropLotteryPriorityItem;
        m_drop_lottery_priority_blank = Master.DropLotteryPriorityBlank;
        m_priority_item_slot01 = Master.PriorityItemSlot01;
        m_priority_item_slot02 = Master.PriorityItemSlot02;
        m_priority_item_slot03 = Master.PriorityItemSlot03;
        m_priority_unit_slot01 = Master.PriorityUnitSlot01;
        m_priority_unit_slot02 = Master.PriorityUnitSlot02;
        m_priority_unit_slot03 = Master.PriorityUnitSlot03;
        m_priority_unit_slot04 = Master.PriorityUnitSlot04;
        m_plus_priority_attack = Master.PlusPriorityAttack;
        m_plus_priority_hp = Master.PlusPriorityHp;
        m_plus_priority_blank = Master.PlusPriorityBlank;
        m_plus_priority_recovery = Master.PlusPriorityRecovery;
        m_enemy_unit_renewal_point_group_masters_id = Master.EnemyUnitRenewalPointGroupMastersId;
        m_enemy_unit_accumulation_point_group_masters_id = Master.EnemyUnitAccumulationPointGroupMastersId;
        m_coordinate_longitudinal = Master.CoordinateLongitudinal;
        m_coordinate_beside = Master.CoordinateBeside;
    }

    //Weekday
    public QuestEnemyInfo(WeekdayQuestEnemiesMasters Master)
    {
        // Copies the renewal group ID from the master, but the accumulation group ID is set to a
        // constant rather than read.
        m_id = Master.Id;
        m_group_id = Master.GroupId;
        m_appearance_rate = Master.AppearanceRate;
        m_enemy_unit_masters_id = Master.EnemyUnitMastersId;
        m_level = Master.Level;
        m_size = Master.Size;
        m_boss_flag = Master.BossFlag;
        m_drop_unit_lottery_priority = Master.DropUnitLotteryPriority;
        m_drop_lottery_priority_unit = Master.DropLotteryPriorityUnit;
        m_drop_lottery_priority_item = Master.DropLotteryPriorityItem;
        m_drop_lottery_priority_blank = Master.DropLotteryPriorityBlank;
        m_priority_item_slot01 = Master.PriorityItemSlot01;
        m_priority_item_slot02 = Master.PriorityItemSlot02;
        m_priority_item_slot03 = Master.PriorityItemSlot03;
        m_priority_unit_slot01 = Master.PriorityUnitSlot01;
        m_priority_unit_slot02 = Master.PriorityUnitSlot02;
        m_priority_unit_slot03 = Master.PriorityUnitSlot03;
        m_priority_unit_slot04 = Master.PriorityUnitSlot04;
        m_plus_priority_attack = Master.PlusPriorityAttack;
        m_plus_priority_hp = Master.PlusPriorityHp;
        m_plus_priority_blank = Master.PlusPriorityBlank;
        m_plus_priority_recovery = Master.PlusPriorityRecovery;
        m_enemy_unit_renewal_point_group_masters_id = Master.EnemyUnitRenewalPointGroupMastersId;
        // A fixed 0 stands in for the accumulation group for weekday rows, the same value a main
        // quest instance keeps by default.
        m_enemy_unit_accumulation_point_group_masters_id = 0;
        m_coordinate_longitudinal = Master.CoordinateLongitudinal;
        m_coordinate_beside = Master.CoordinateBeside;
    }

    //SpecialEvent
    public QuestEnemyInfo(SpecialEventQuestEnemiesMasters Master)
    {
        // Same mapping as the weekday constructor: renewal group from the master, accumulation
        // group fixed at 0.
        m_id = Master.Id;
        m_group_id = Master.GroupId;
        m_appearance_rate = Master.AppearanceRate;
        m_enemy_unit_masters_id = Master.EnemyUnitMastersId;
        m_level = Master.Level;
        m_size = Master.Size;
        m_boss_flag = Master.BossFlag;
        m_drop_unit_lottery_priority = Master.DropUnitLotteryPriority;
        m_drop_lottery_priority_unit = Master.DropLotteryPriorityUnit;
        m_drop_lottery_priority_item = Master.DropLotteryPriorityItem;
        m_drop_lottery_priority_blank = Master.DropLotteryPriorityBlank;
        m_priority_item_slot01 = Master.PriorityItemSlot01;
        m_priority_item_slot02 = Master.PriorityItemSlot02;
        m_priority_item_slot03 = Master.PriorityItemSlot03;
        m_priority_unit_slot01 = Master.PriorityUnitSlot01;
        m_priority_unit_slot02 = Master.PriorityUnitSlot02;
        m_priority_unit_slot03 = Master.PriorityUnitSlot03;
        m_priority_unit_slot04 = Master.PriorityUnitSlot04;
        m_plus_priority_attack = Master.PlusPriorityAttack;
        m_plus_priority_hp = Master.PlusPriorityHp;
        m_plus_priority_blank = Master.PlusPriorityBlank;
        m_plus_priority_recovery = Master.PlusPriorityRecovery;
        m_enemy_unit_renewal_point_group_masters_id = Master.EnemyUnitRenewalPointGroupMastersId;
        m_enemy_unit_accumulation_point_group_masters_id = 0;
        m_coordinate_longitudinal = Master.CoordinateLongitudinal;
        m_coordinate_beside = Master.CoordinateBeside;
    }

    //Getter
    public int Id { get { return m_id; } }
	/// <summary>
	/// The getters return the private fields unchanged; the class has no setters, so callers cannot
	/// alter an instance after it is built.
	/// </summary>
	public int GroupId { get { return m_group_id; } }
	public int AppearanceRate { get { return m_appearance_rate; } }
	public int EnemyUnitMastersId { get { return m_enemy_unit_masters_id; } }
	public int Level { get { return m_level; } }
	public int Size { get { return m_size; } }
    public int CoordinateLongitudinal { get { return m_coordinate_longitudinal; } }
    public int CoordinateBeside { get { return m_coordinate_beside; } }
	/// <summary>
	/// The boss flag stays an int here, so callers must do their own comparison to turn it into a
	/// yes or no.
	/// </summary>
	public int BossFlag { get { return m_boss_flag; } }
	public int DropUnitLotteryPriority { get { return m_drop_unit_lottery_priority; } }
	public int DropLotteryPriorityUnit { get { return m_drop_lottery_priority_unit; } }
	public int DropLotteryPriorityItem { get { return m_drop_lottery_priority_item; } }
	public int DropLotteryPriorityBlank { get { return m_drop_lottery_priority_blank; } }
	public int PriorityUnitSlot01 { get { return m_priority_unit_slot01; } }
	public int PriorityUnitSlot02 { get { return m_priority_unit_slot02; } }
	public int PriorityUnitSlot03 { get { return m_priority_unit_slot03; } }
	public int PriorityUnitSlot04 { get { return m_priority_unit_slot04; } }
	public int PlusPriorityHp { get { return m_plus_priority_hp; } }
	public int PlusPriorityAttack { get { return m_plus_priority_attack; } }
	public int PlusPriorityRecovery { get { return m_plus_priority_recovery; } }
	public int PlusPriorityBlank { get { return m_plus_priority_blank; } }
	public int PriorityItemSlot01 { get { return m_priority_item_slot01; } }
	public int PriorityItemSlot02 { get { return m_priority_item_slot02; } }
	public int PriorityItemSlot03 { get { return m_priority_item_slot03; } }
	/// <summary>
	/// Backed by m_cancel_flag, which no constructor sets, so this returns 0 for every instance.
	/// </summary>
	public int CancelFlag { get { return m_cancel_flag; } }
	public string Description { get { return m_description; } }
	/// <summary>
	/// Returned as a string, while the accumulation counterpart below is an int; callers comparing
	/// the two must convert one side.
	/// </summary>
	public string EnemyUnitRenewalPointGroupMastersId { get { return m_enemy_unit_renewal_point_group_masters_id; } }
	public int EnemyUnitAccumulationPointGroupMastersId { get { return m_enemy_unit_accumulation_point_group_masters_id; } }
}
