/// <summary>
/// Sells the units named in one comma-separated string and hands a fresh UnitSellReceived to the
/// base to hold the reply.
/// </summary>
public class UnitSellPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public UnitSellPost():base(new UnitSellReceived(),true,true){}
	public override string ApiName{ get { return "unit/sell.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	/// <summary>
	/// Despite its singular name, this takes the whole CSV string.
	/// </summary>
	public void SetUserUnitsNumber(string _user_units_number_csv){
		 AddParam( "user_units_number_csv",_user_units_number_csv);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
