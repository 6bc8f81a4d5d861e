/*
 * Parses the temporary quest reply. The whole body is first parsed again as a quest start reply,
 * and then two master ids, a team number and a unit array are read from that same body.
 */
using System.Collections;

public class QuestGetQuestTemporaryReceived : WWWReceivedBaseModel
{
    	private QuestStartReceived quest_data;
	private int quest_type_masters_id;
	private int quest_stage_masters_id;
	private int team_id;
	private CUserUnitsSSV[] user_units_ssv;

	public QuestStartReceived Quest_Data {
		get  { return quest_data; }
	}
	
	public int Quest_Type_Masters_ID {
		get { return quest_type_masters_id; }
	}
	
	public int Quest_Stage_Masters_ID {
		get { return quest_stage_masters_id; }
	}

	public int Team_ID {
		get { return team_id; }
	}

	public CUserUnitsSSV[] UserUnitsSSV {
	   get  {
	   	return user_units_ssv;
	   }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		// A new QuestStartReceived is created on each call, so Quest_Data never keeps data from an
		// earlier body.
		quest_data = new QuestStartReceived();
		quest_data.Parse(body);
		quest_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "quest_type_masters_id");
		quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(body, "quest_stage_masters_id");
		// Team_ID is read from the user_teams_number key.
		team_id = WWWReceivedBaseModel.GetInteger(body, "user_teams_number");
		user_units_ssv = CUserUnitsSSV.ConvertToModel(body);
	}
}
