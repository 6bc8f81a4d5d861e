/*
 * Evolves the unit with the given number and parses the refreshed user status and unit list. The
 * reply has the same shape as the enhance and combine replies.
 */
using System.Collections;
public class UnitEvolvePost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public UnitEvolvePost():base(new UnitEvolveReceived(),true,true){}
	public override string ApiName{ get { return "unit/evolve.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	public void SetUserUnitsNumber(int _user_units_number){
		 AddParam( "user_units_number",_user_units_number);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class UnitEvolveReceived:WWWReceivedBaseModel{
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
