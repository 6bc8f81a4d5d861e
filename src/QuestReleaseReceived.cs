/*
 * Parses the release reply into two single objects, the user's weekday quest open limit manager
 * and the user stone, both read with ConvertToModelSingle.
 */
using System.Collections;

public class QuestReleaseReceived : WWWReceivedBaseModel
{
    	protected CUserWeekdayQuestOpenLimitManagers user_weekday_quest_open_limit_manager;
	protected CUserStone user_stone;

	public CUserWeekdayQuestOpenLimitManagers UserWeekdayQuestOpenLimitManager {
	   get  {
	   	return user_weekday_quest_open_limit_manager;
	   }
	}
	
	public CUserStone UserStone {
	   get  {
	   	return user_stone;
	   }
	}
	
	protected override void ConvertToModel(IDictionary body)
	{
		user_weekday_quest_open_limit_manager = CUserWeekdayQuestOpenLimitManagers.ConvertToModelSingle(body);
		user_stone = CUserStone.ConvertToModelSingle(body);
	}
}
