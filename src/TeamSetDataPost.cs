/*
 * Saves a team's setup: the team slot, the rod and the main and sub unit lists. It then parses the
 * team list and user status from the reply.
 */
using System.Collections;
public class TeamSetDataPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public TeamSetDataPost():base(new TeamSetDataReceived(),true,true){}
	public override string ApiName{ get { return "team/set_data.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	public void SetUserTeamsNumber(int _user_teams_number ){
		 AddParam( "user_teams_number",_user_teams_number);
	}
	public void SetUserRodsNumber(int _user_rods_number ){
		 AddParam( "user_rods_number",_user_rods_number);
	}
	/// <summary>
	/// Both unit setters take a ready-made comma-separated string and send it unchanged, so the
	/// caller is responsible for its format.
	/// </summary>
	public void SetMainUserUnitsNumber(string _main_user_units_number_csv ){
		 AddParam( "main_user_units_number_csv",_main_user_units_number_csv);
	}
	public void SetSubUserUnitsNumber(string _sub_user_units_number_csv){
		 AddParam( "sub_user_units_number_csv",_sub_user_units_number_csv);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class TeamSetDataReceived:WWWReceivedBaseModel{
	protected CMergeUserTeam[] user_team_list;
	public CMergeUserTeam[] UserTeamList {
		get { return user_team_list;}
	}
	protected CUserStatus user_status;
	public CUserStatus UserStatus {
		get { return user_status;}
	}
	protected override void ConvertToModel (IDictionary body)
	{
		// The team list is read as an array and the status as a single object.
		user_team_list = CMergeUserTeam.ConvertToModel(body);
		user_status = CUserStatus.ConvertToModelSingle (body);
	}
}
