/*
 * Builds the request that reports a finished quest to the server and models the reply. The caller
 * fills parameters through the Set methods, each of which records one named value with AddParam. A
 * fresh QuestSetResultReceived is handed to the base at construction. Its ConvertToModel override
 * copies the reply's scalars, rewards and updated user state into protected fields that read-only
 * properties expose. The response handler is reached either through the inherited member or
 * through the IWWWPostReceiver interface, and both paths use the same handler.
 */
using System.Collections;
public class QuestSetResultPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	/// <summary>
	/// A new result model is created for each request object and passed to the base constructor.
	/// </summary>
	public QuestSetResultPost():base(new QuestSetResultReceived(),true,true){}
	public override string ApiName{ get { return "quest/set_result.php";}}
	/// <summary>
	/// Returns only the relative API path; no host part is added here.
	/// </summary>
	public string RequestURL {
		get{ return ApiName;}
	}
	public void SetQuestCode(string _quest_code ){
		 AddParam( "quest_code",_quest_code);
	}
	public void SetPlayInfoJson(string _play_info_json ){
		 AddParam( "play_info_json",_play_info_json);
	}
	/// <summary>
	/// Joins the three parallel arrays into one string: each unit becomes number,id,level, and
	/// units are separated by semicolons. For numbers {3,5}, ids {10,20} and levels {1,7} the value
	/// is "3,10,1;5,20,7". The loop runs over _unit_numbers, so the other two arrays must be at
	/// least as long or indexing throws. Empty arrays send an empty string.
	/// </summary>
	public void SetUserUnits(int[] _unit_numbers,int[] _unit_ids,int[] _unit_level){
		string _unit_numbers_str = string.Empty;
		for(int _unit_numbers_str_cou = 0;_unit_numbers_str_cou < _unit_numbers.Length;_unit_numbers_str_cou++){
			_unit_numbers_str += _unit_numbers[_unit_numbers_str_cou].ToString() +  ",";
			_unit_numbers_str += _unit_ids[_unit_numbers_str_cou].ToString() + ",";
			_unit_numbers_str += _unit_level[_unit_numbers_str_cou].ToString();
			// Skips the separator after the last unit so the string never ends in a semicolon.
			if(_unit_numbers_str_cou != _unit_numbers.Length -1)
			_unit_numbers_str += ";";
		}
		AddParam("user_units_ssv",_unit_numbers_str);
	}
	/// <summary>
	/// This explicit interface property forwards to the inherited OnReceivedResponseEvent, so a
	/// handler set through the interface is the same one the class uses.
	/// </summary>
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
/// <summary>
/// Holds the parsed reply; every property stays at its default, null or zero, until ConvertToModel
/// has run.
/// </summary>
public class QuestSetResultReceived:WWWReceivedBaseModel{
	protected string quest_name;
	public string QuestName {
		get { return quest_name;}
	}
	protected int get_coin;
	public int GetCoin {
		get { return get_coin;}
	}
	protected int get_exp;
	public int GetExp {
		get { return get_exp;}
	}
	protected int need_next_exp;
	public int NeedNextExp {
		get { return need_next_exp;}
	}
	protected int get_bonds_point;
	public int GetBondsPoint {
		get { return get_bonds_point;}
	}
	protected CHelperInformation helper_information;
	public CHelperInformation HelperInformation {
		get { return helper_information;}
	}
	protected CRewardUnitList[] reward_unit_list;
	public CRewardUnitList[] RewardUnitList {
		get { return reward_unit_list;}
	}
	protected CRewardItemList[] reward_item_list;
	public CRewardItemList[] RewardItemList {
		get { return reward_item_list;}
	}
	protected CMergeFirstClearReward merge_first_clear_reward;
	public CMergeFirstClearReward MergeFirstClearReward {
		get { return merge_first_clear_reward;}
	}
	protected CUserStatus user_status;
	public CUserStatus UserStatus {
		get { return user_status;}
	}
	protected CUserStone user_stone;
	public CUserStone UserStone {
		get { return user_stone;}
	}
	protected CUserUnits[] user_units;
	public CUserUnits[] UserUnits {
		get { return user_units;}
	}
	protected CUserRodMaterials[] user_rod_materials;
	public CUserRodMaterials[] UserRodMaterials {
		get { return user_rod_materials;}
	}
	protected CMergeUserQuestProgresses[] merge_user_quest_progresses;
	public CMergeUserQuestProgresses[] MergeUserQuestProgresses {
		get { return merge_user_quest_progresses;}
	}
	protected int get_acquire_point;
	public int GetAcquirePoint {
		get { return get_acquire_point;}
	}
	protected CMergeUserRanking merge_user_ranking;
	public CMergeUserRanking MergeUserRanking {
		get { return merge_user_ranking;}
	}
	protected CAccumulationPointRewardItemList[] accumulation_point_reward_item_list;
	public CAccumulationPointRewardItemList[] AccumulationPointRewardItemList {
		get { return accumulation_point_reward_item_list;}
	}
	protected CMergeDirectiveRewards[] merge_directive_rewards;
	public CMergeDirectiveRewards[] MergeDirectiveRewards {
		get { return merge_directive_rewards;}
	}
	protected int update_acquire_point_flag;
	public int UpdateAcquirePointFlag {
		get { return update_acquire_point_flag;}
	}
	protected CMergeUserRods[] merge_user_rods;
	public CMergeUserRods[] MergeUserRods {
		get { return merge_user_rods;}
	}
	/// <summary>
	/// Scalars are read by key with GetInteger or GetString. Each nested object or list is built by
	/// its own type's ConvertToModelSingle or ConvertToModel, which is passed the whole body rather
	/// than a sub-entry.
	/// </summary>
	protected override void ConvertToModel (IDictionary body)
	{
		quest_name = GetString ( body , "quest_name");
		get_coin = GetInteger ( body , "get_coin");
		get_exp = GetInteger ( body , "get_exp");
		need_next_exp = GetInteger ( body , "need_next_exp");
		get_bonds_point = GetInteger ( body , "get_bonds_point");
		helper_information = CHelperInformation.ConvertToModelSingle (body);
		reward_unit_list = CRewardUnitList.ConvertToModel(body);
		reward_item_list = CRewardItemList.ConvertToModel(body);
		merge_first_clear_reward = CMergeFirstClearReward.ConvertToModelSingle (body);
		user_status = CUserStatus.ConvertToModelSingle (body);
		user_stone = CUserStone.ConvertToModelSingle (body);
		user_units = CUserUnits.ConvertToModel(body);
		user_rod_materials = CUserRodMaterials.ConvertToModel(body);
		merge_user_quest_progresses = CMergeUserQuestProgresses.ConvertToModel(body);
		get_acquire_point = GetInteger ( body , "get_acquire_point");
		merge_user_ranking = CMergeUserRanking.ConvertToModelSingle (body);
		accumulation_point_reward_item_list = CAccumulationPointRewardItemList.ConvertToModel(body);
		merge_directive_rewards = CMergeDirectiveRewards.ConvertToModel(body);
		update_acquire_point_flag = GetInteger ( body , "update_acquire_point_flag");
		merge_user_rods = CMergeUserRods.ConvertToModel(body);
	}

}
