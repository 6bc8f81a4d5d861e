/*
 * Builds the request that starts a quest and models the reply, which carries wave data, enemy
 * status, helper and user state. Each Set method records one named parameter. ConvertToModel calls
 * the public Parse, so an already decoded dictionary can also be loaded directly.
 * ConvertFromString builds a result straight from text.
 */
using System.Collections;
public class QuestStartPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public QuestStartPost():base(new QuestStartReceived(),true,true){}
	public override string ApiName{ get { return "quest/start.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	public void SetQuestTypeMastersID(int _quest_type_masters_id ){
		 AddParam( "quest_type_masters_id",_quest_type_masters_id);
	}
	public void SetQuestStageMastersID(int _quest_stage_masters_id ){
		 AddParam( "quest_stage_masters_id",_quest_stage_masters_id);
	}
	/// <summary>
	/// The team id goes out under the key user_teams_number, not team_id.
	/// </summary>
	public void SetTeamID(int _team_id ){
		 AddParam( "user_teams_number",_team_id);
	}
	/// <summary>
	/// Uses the same encoding as the quest result post: number,id,level for each unit, joined by
	/// semicolons, e.g. "3,10,1;5,20,7". _unit_ids and _unit_level must be at least as long as
	/// _unit_numbers.
	/// </summary>
	public void SetUserUnits(int[] _unit_numbers,int[] _unit_ids,int[] _unit_level){
		string _unit_numbers_str = string.Empty;
		for(int _unit_numbers_str_cou = 0;_unit_numbers_str_cou < _unit_numbers.Length;_unit_numbers_str_cou++){
			_unit_numbers_str += _unit_numbers[_unit_numbers_str_cou].ToString() +  ",";
			_unit_numbers_str += _unit_ids[_unit_numbers_str_cou].ToString() + ",";
			_unit_numbers_str += _unit_level[_unit_numbers_str_cou].ToString();
			if(_unit_numbers_str_cou != _unit_numbers.Length -1)
			_unit_numbers_str += ";";
		}
		AddParam("user_units_ssv",_unit_numbers_str);
	}
	public void SetHelperUserMastersId(int _helper_user_masters_id){
		 AddParam( "helper_user_masters_id",_helper_user_masters_id);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class QuestStartReceived:WWWReceivedBaseModel{
	protected CAssetMaster asset_master;
	public CAssetMaster AssetMaster {
		get { return asset_master;}
	}
	protected int all_wave;
	public int AllWave {
		get { return all_wave;}
	}
	protected int boss_flag;
	public int BossFlag {
		get { return boss_flag;}
	}
	protected CMergeQuestEnemies[] monster_status;
	public CMergeQuestEnemies[] MonsterStatus {
		get { return monster_status;}
	}
	protected CUserStatus user_status;
	public CUserStatus UserStatus {
		get { return user_status;}
	}
	protected int helper_user_masters_id;
	public int HelperUserMastersId {
		get { return helper_user_masters_id;}
	}
	protected int get_bonds_point;
	public int GetBondsPoint {
		get { return get_bonds_point;}
	}
	protected CQuestWaves[] quest_waves;
	public CQuestWaves[] QuestWaves {
		get { return quest_waves;}
	}
	protected int acquire_point;
	public int AcquirePoint {
		get { return acquire_point;}
	}
	protected int daily_ranking_aggregate_term_masters_id;
	public int DailyRankingAggregateTermMastersId {
		get { return daily_ranking_aggregate_term_masters_id;}
	}
	/// <summary>
	/// Read from the key xxx_quest_term_masters_id; the property keeps that spelling.
	/// </summary>
	protected int xxx_quest_term_masters_id;
	public int xxx_Quest_Term_Masters_Id {
		get { return xxx_quest_term_masters_id;}
	}
	/// <summary>
	/// Delegates to Parse so that the request path and direct callers fill the fields the same way.
	/// </summary>
	protected override void ConvertToModel (IDictionary body)
	{
		Parse(body);
	}
	public void Parse(IDictionary body){
		asset_master = CAssetMaster.ConvertToModelSingle (body);
		all_wave = GetInteger ( body , "all_wave");
		boss_flag = GetInteger ( body , "boss_flag");
		monster_status = CMergeQuestEnemies.ConvertToModel(body);
		user_status = CUserStatus.ConvertToModelSingle (body);
		helper_user_masters_id = GetInteger ( body , "helper_user_masters_id");
		get_bonds_point = GetInteger ( body , "get_bonds_point");
		quest_waves = CQuestWaves.ConvertToModel(body);
		acquire_point = GetInteger ( body , "acquire_point");
		daily_ranking_aggregate_term_masters_id = GetInteger ( body , "daily_ranking_aggregate_term_masters_id");
		xxx_quest_term_masters_id = GetInteger ( body , "xxx_quest_term_masters_id");
	}
	/// <summary>
	/// Builds a standalone result from raw text without a request object, handing the text to the
	/// inherited two-argument ConvertToModel.
	/// </summary>
	public static QuestStartReceived ConvertFromString(string json_text){
		QuestStartReceived _test = new QuestStartReceived();
		_test.ConvertToModel(json_text, true);
		return _test;
	}
}
