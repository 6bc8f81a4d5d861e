/// <summary>
/// Collects integer result codes as public constants in one static class, so callers can compare a
/// returned code against a name instead of a bare number. There are two groups: the negative values
/// -1 to -5 plus -999, and the positive values 1 to 82 with no gaps. Each value appears once across
/// the class. Zero is not given to any name, so a check against 0 matches none of these constants.
/// </summary>
public static class ResCodeDefine
{
	/// <summary>
	/// The negative run steps down by one from -1 to -5, so a new entry here would take -6 to keep
	/// the run contiguous.
	/// </summary>
	public const int ERR_REQPRM_COUNT = -1;
	public const int ERR_REQPRM_VALUE = -2;
	public const int SERVER_ERR_GENERIC_UNEXPECTED = -3;
	public const int ERR_DB_LOAD = -4;
	public const int KEY_NG = -5;
	/// <summary>
	/// -999 sits far outside both runs, so no other constant shares it. Keep it unique when adding
	/// codes.
	/// </summary>
	public const int ALREADY_PROC = -999;
	/// <summary>
	/// Each positive code equals its position in this run. For example, ITEM_NOT_ENOUGH is the
	/// second entry, so its value is 2.
	/// </summary>
	public const int SERVER_ERR_GENERIC_NONE_DATA = 1;
	public const int ITEM_NOT_ENOUGH = 2;
	public const int OLD_VERSION = 3;
	public const int STONE_NOT_ENOUGH = 4;
	public const int EVENT_NOT_OPEN = 5;
	public const int EVENT_END = 6;
	public const int NOT_EXIST_ITEM = 7;
	public const int BONDS_POINT_NOT_ENOUGH = 8;
	public const int LEVEL_ERROR = 9;
	public const int KEY_QUEST_NG = 10;
	public const int NO_PROGRESS = 11;
	public const int SETTLEMENT_NONE = 12;
	public const int SETTLEMENT_INVALID = 13;
	public const int INVALID_PASSIVE_SKILL = 14;
	public const int INVALID_SKILL_LEVEL = 15;
	public const int INVALID_PLUS_VALUE = 16;
	public const int INVALID_PLUS_VALUE_GRANT = 17;
	public const int ITEM_BOUGHT_LIMIT = 18;
	public const int NO_EXIST_ROD = 19;
	public const int NOT_POSSESSION_ROD = 20;
	public const int NO_EXIST_PRIESTESS_SKILL = 21;
	public const int NO_EXIST_FEVER_SKILL = 22;
	public const int NO_EXIST_ROD_ENHACNE = 23;
	public const int ROD_MATERIAL_NOT_ENOUGH = 24;
	/// <summary>
	/// NO_DEFINE is an ordinary member of the run at 25, not a marker at either end of it.
	/// </summary>
	public const int NO_DEFINE = 25;
	public const int SEARCH_ID_FAILD = 26;
	public const int USE_OVERLAP = 27;
	public const int COIN_NOT_ENOUGH = 28;
	public const int LIMIT_FAILD = 29;
	public const int STAMINA_SHORTAGE = 30;
	public const int STAMINA_MAX = 31;
	public const int NO_STAGE_MASTER = 32;
	public const int TEAM_COST_OVER = 33;
	public const int ERR_SAME_UNIT = 34;
	public const int NO_EXIST_UNIT = 35;
	public const int SELL_UNIT_FAIL = 36;
	public const int NO_EXIST_UNIT_NUMBER = 37;
	public const int TEAM_MEMBER_OVER = 38;
	public const int NO_EXIST_TEAM_NUMBER = 39;
	public const int TEAM_MEMBER_NOT_ENOUGH = 40;
	public const int NAME_NG = 41;
	public const int NO_EXIST_PRIZE = 42;
	public const int TICKET_NOT_ENOUGH = 43;
	public const int NO_USER_STATUS = 44;
	public const int NO_USER_MASTERS = 45;
	public const int NO_USER_STONE = 46;
	public const int NO_USER_PUZZLE_ITEM_LIST = 47;
	public const int NO_USER_NORMAL_STAGE_PROGRESS = 48;
	public const int NO_PRESENT_MASTER = 49;
	public const int PRESENT_RECEIVED = 50;
	public const int FRIEND_REQ_FAILD = 51;
	public const int FRIEND_OVER_SELF = 52;
	public const int FRIEND_OVER_OPPONENT = 53;
	public const int NO_MAIL_ACTIVE = 54;
	public const int MAINTENANCE = 55;
	public const int MAINTENANCE_EMERGENCY = 56;
	public const int NO_EXIST_SOUL_SKILL = 57;
	public const int NO_EXIST_PASSIVE_SKILL = 58;
	public const int EXCENPT_UNIT = 59;
	public const int NO_EVOLUTION_DESTINATION = 60;
	public const int NO_EVOLUTION_CONDITION = 61;
	public const int END_OF_EVOLUTION = 62;
	public const int END_OF_ENHANCE = 63;
	public const int LOGIN_POINT_NOT_ENOUGH = 64;
	public const int NO_WORLD_MASTER = 65;
	public const int UNRELEASED_DIFFICULTY = 66;
	public const int NO_EXIST_QUEST_TYPE = 67;
	public const int HELPER_NOT_FOUND = 68;
	public const int HELPER_MODIFIED = 69;
	public const int NO_REGIST_BIRTH_YEAR = 70;
	public const int NO_GOODS_BY_PURCHASE_LIMIT = 71;
	public const int NO_EXTENSION_UNIT_BOX = 72;
	public const int ALREADY_ENTERED_QUEST = 73;
	public const int EXCHANGE_TERM_END = 74;
	public const int PRESENT_BOX_FULL = 75;
	public const int ALREADY_ACCOUNT_INHERITED = 76;
	public const int QUEST_NOT_OPEN = 77;
	public const int REACH_CHARGING_UPPER_LIMIT = 78;
	public const int POSSESSION_LIMIT_OF_STONE = 79;
	public const int ALREADY_HAVE_ROD = 80;
	public const int GACHA_NOT_OPEN = 81;
	/// <summary>
	/// This is the highest code, at 82. Const values are copied into calling assemblies at compile
	/// time, so renumbering any of them requires rebuilding those callers.
	/// </summary>
	public const int APPLI_OLD_VERSION = 82;
}
