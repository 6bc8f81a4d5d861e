/// <summary>
/// Command and state IDs named by HomeCommand19-33.
/// </summary>
public class HomeCommandFactory
{
	/// <summary>
	/// IDs of HomeCommand19-33 (HomeCommandNN has ID NN-1).
	/// </summary>
	public enum HomeCommandType
	{
		/// <summary>
		/// Only the first member has an explicit value and the rest count up by one, so
		/// STATUS_ALL_VIEW_CHANGE is 19 and USER_TUTORIAL_CHECK is 32. Inserting a member shifts
		/// every later ID.
		/// </summary>
		ACTION_GLOW_UP = 18,
		STATUS_ALL_VIEW_CHANGE,
		QUEST_RESULT_CHECK,
		BUTTON_SCREEN_RELEASE,
		BUTTON_SALE_MODE_CHANGE,
		BUTTON_MONSTER_SALE,
		BUTTON_SALE_ALLCLEAR,
		ORGANIZATION_REMOVE,
		CHANGE_NOW_SORT_AND_FILTERTYPE,
		CHANGE_BOX_SORT_AND_FILTERTYPE,
		CHANGE_BOX_SORT_AND_FILTERTYPE_STATUS,
		CHANGE_QUEST_RANKLEVEL,
		QUEST_INFO_DISPLAY_BUTTON,
		ATTRIBUTE_SELECT_BUTTON,
		USER_TUTORIAL_CHECK,
	}

	/// <summary>
	/// Values are explicit and leave gaps (6, 8, 10, 12, 14, 15), so each name keeps its number
	/// whatever is added.
	/// </summary>
	public enum HomeStateIdTeam
	{
		TEAM_SALE = 1,
		TEAM_PART00 = 2,
		TEAM_BREED_END = 3,
		TEAM_MONSTER = 4,
		TEAM_TEAM = 5,
		TEAM_PASSIVE_SKILL_SELECT = 7,
		TEAM_PART01 = 9,
		TEAM_PART02 = 11,
		TEAM_PART03 = 13,
		TEAM_EVENTSALE = 16,
	}

	public enum HomeStateIdExtraView
	{
		EX_VIEW_COMMON = 1,
		EX_VIEW_BOX_STATUS = 28,
	}

	public enum HomeStateIdExtraScreen
	{
		EX_SCREEN_SALECHECK = 2,
	}

	public enum HomeStateIdOther
	{
		OTHER_FIND_FUND = 6,
	}

	public enum HomeStateId
	{
		GATYA_BASE = 0,
	}
}
