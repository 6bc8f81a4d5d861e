/*
 * Parses the continue reply into one user stone object, read by ConvertToModelSingle.
 */
using System.Collections;

public class QuestContinueReceived : WWWReceivedBaseModel
{
    	protected CUserStone user_stone;

	public CUserStone UserStone{
		get { return user_stone; }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		user_stone = CUserStone.ConvertToModelSingle(body);
	}
}
