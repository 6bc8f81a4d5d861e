/*
 * Parses the stamina recovery reply into the user stone and user status objects, each read as a
 * single object.
 */
using System.Collections;

public class QuestRecoveryStaminaReceived : WWWReceivedBaseModel
{
    	protected CUserStone user_stone;
	protected CUserStatus user_status;

	public CUserStone UserStone {
	   get  {
	   	return user_stone;
	   }
	}
	
	
	public CUserStatus UserStatus {
	   get  {
	   	return user_status;
	   }
	   }

	protected override void ConvertToModel(IDictionary body)
	{
		user_stone = CUserStone.ConvertToModelSingle(body);
		user_status = CUserStatus.ConvertToModelSingle(body);
	}
}
