/*
 * Expands the unit box with no parameters and parses the updated user status and stone data, the
 * only two things read from the reply.
 */
using System.Collections;
public class UnitExpandBoxPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public UnitExpandBoxPost():base(new UnitExpandBoxReceived(),true,true){}
	public override string ApiName{ get { return "unit/expand_box.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class UnitExpandBoxReceived:WWWReceivedBaseModel{
	protected CUserStatus user_status;
	public CUserStatus UserStatus {
		get { return user_status;}
	}
	protected CUserStone user_stone;
	public CUserStone UserStone {
		get { return user_stone;}
	}
	protected override void ConvertToModel (IDictionary body)
	{
		user_status = CUserStatus.ConvertToModelSingle (body);
		user_stone = CUserStone.ConvertToModelSingle (body);
	}
}
