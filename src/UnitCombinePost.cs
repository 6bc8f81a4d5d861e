/*
 * Sends a unit combine with the target unit number, the material units and the passive skills to
 * learn and to remove. All but the first are comma-separated strings. It parses the refreshed user
 * status and unit list.
 */
using System.Collections;
public class UnitCombinePost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public UnitCombinePost():base(new UnitCombineReceived(),true,true){}
	public override string ApiName{ get { return "unit/combine.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	public void SetUserUnitsNumber(int _user_units_number ){
		 AddParam( "user_units_number",_user_units_number);
	}
	/// <summary>
	/// The three CSV setters send their strings unchanged, and the caller builds each list. If a
	/// setter is not called, this class adds nothing for that key.
	/// </summary>
	public void SetMaterialUserUnitsNumberCsv(string _material_user_units_number_csv ){
		 AddParam( "material_user_units_number_csv",_material_user_units_number_csv);
	}
	public void SetLearnPassiveSkillMastersIdCsv(string _learn_passive_skill_masters_id_csv ){
		 AddParam( "learn_passive_skill_masters_id_csv",_learn_passive_skill_masters_id_csv);
	}
	public void SetRemovePassiveSkillMastersIdCsv(string _remove_passive_skill_masters_id_csv){
		 AddParam( "remove_passive_skill_masters_id_csv",_remove_passive_skill_masters_id_csv);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class UnitCombineReceived:WWWReceivedBaseModel{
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
