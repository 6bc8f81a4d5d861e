/*
 * Parses a gacha prize reply into the user status and stone objects, an array of user units and an
 * array of prize masters. Both GachaGetPrizePost and GachaGetStepUpPrizePost use it to parse their
 * replies.
 */
using System.Collections;

public class GachaGetPrizeReceived : WWWReceivedBaseModel
{
    	private CUserStatus user_status;
	private CUserStone user_stone;
	private CUserUnits[] user_unit_array;
	private GachaPrizeMasters[] gacha_prize_array;

	public CUserStatus UserStatus{
		get { return user_status; }
	}

	public CUserStone UserStone{
		get { return user_stone; }
	}
	
	public CUserUnits[] UserUnitArray{
		get { return user_unit_array; }
	}
	
	public GachaPrizeMasters[] GachaPrizeArray{
		get { return gacha_prize_array; }
	}
	
	protected override void ConvertToModel(IDictionary body)
	{
		user_status = CUserStatus.ConvertToModelSingle(body);
		user_stone = CUserStone.ConvertToModelSingle(body);
		user_unit_array = CUserUnits.ConvertToModel(body);
		gacha_prize_array = GachaPrizeMasters.ConvertToModel(body);
	}
}
