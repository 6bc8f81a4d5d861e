/*
 * Enhances one unit to a target level and parses the refreshed user status and unit list.
 */
using System.Collections;
public class UnitEnhancePost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public UnitEnhancePost():base(new UnitEnhanceReceived(),true,true){}
	public override string ApiName{ get { return "unit/enhance.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	public void SetUserUnitsNumber(int _user_units_number ){
		 AddParam( "user_units_number",_user_units_number);
	}
	/// <summary>
	/// Sends the target level as given; this class does not compare it with the unit's current
	/// level.
	/// </summary>
	public void SetEnhancedLevel(int _enhanced_level){
		 AddParam( "enhanced_level",_enhanced_level);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class UnitEnhanceReceived:WWWReceivedBaseModel{
	protected CUserStatus user_status;
	public CUserStatus UserStatus {
		get { return user_status;}
	}
	protected CUserUnits[] user_units;
	public CUserUnits[] UserUnits {
		get { return user_units;}
	}
	protected override void ConvertToModel (IDictionary body)
	{
		user_status = CUserStatus.ConvertToModelSingle (body);
		user_units = CUserUnits.ConvertToModel(body);
	}
}
