/*
 * Holds the response to a unit sale. It reads the coins gained, the updated user status and the
 * remaining units from the body.
 */
using System.Collections;

public class UnitSellReceived : WWWReceivedBaseModel
{
    /// <summary>
    /// 売却で獲得したコイン数
    /// </summary>
    protected int sell_coin;
    public int SellCoin{
    	get{
    		return sell_coin;
    	}
    }
    protected CUserStatus user_status;
    public CUserStatus UserStatus{
    	get{
    		return user_status;
    	}
    }
    protected CUserUnits[] user_units;
    public CUserUnits[] UserUnits{
    	get{
    		return user_units;
    	}
    }

    protected override void ConvertToModel(IDictionary body)
    {
        // GetInteger reads sell_coin as an integer from the top level of the body.
        sell_coin = GetInteger(body, "sell_coin");
        user_status = CUserStatus.ConvertToModelSingle(body);
        user_units = CUserUnits.ConvertToModel(body);
    }
}
