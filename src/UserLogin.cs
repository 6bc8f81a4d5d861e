/*
 * Builds the authenticated, encrypted request for user/login.php, with an optional push token and
 * native session id. UserLoginPost hands a new UserLoginReceived to its base. From one response
 * body, that model fills the user master, status, stone, teams, rods, rod materials, units, quest
 * progress, information entries, login bonus priority and login manager data, plus two integer
 * flags. Its properties only expose what ConvertToModel has stored.
 */
using System.Collections;

/// <summary>
/// ログイン
/// </summary>
public class UserLoginPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public UserLoginPost()
        : base(new UserLoginReceived(), isAuthenticated: true, isNetworkEncrypt: true)
	{
        // Unlike the other posts that set the default key, this one keeps network encryption on
        // while still setting NetworkEncryptor to its default security key.
        NetworkEncryptor.SetUseDefaultSecurityKey(true);
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/login.php"; } }
    public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

    System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

    public void SetPushToken(string _push_token)
    {
        this.AddParam("push_token", _push_token);
    }

    public void SetNativeSessionId(string _native_session_id)
    {
        this.AddParam("native_session_id", _native_session_id);
    }
}

/// <summary>
/// ログイン
/// </summary>
public class UserLoginReceived : WWWReceivedBaseModel
{
    #region 変数

    private int total_login_reward_flag;
    private int tutorial_step;
    private CUserMaster user_master;
	private CUserStatus user_status;
	private CUserStone user_stone;
	private CMergeUserTeam[] user_team_list;
    private CMergeUserRods[] merge_user_rods;
	private CUserRodMaterials[] user_rod_materials;
	private CUserUnits[] user_unit_array;
	private CMergeUserQuestProgresses[] merge_user_quest_progresses;
	private InformationMasters[] information_masters;
	private CItemList[] item_list;
	private CLoginBonusRewardPriorityMaster login_bonus_reward_priority_master;
	private CUserLoginManager user_login_manager;

    #endregion

    #region プロパティ

    /// <summary>
    /// 名前
    /// </summary>
    public string Name{
        get{
            // Reads through user_master, so it can be used only after ConvertToModel has assigned
            // a non-null master.
            return user_master.Name;
        }
    }

    public int TotalLoginRewardFlag { get { return total_login_reward_flag; } }
	public int TutorialStep { get { return tutorial_step; } }
	public CUserMaster UserMaster { get { return user_master; } }
	public CUserStatus UserStatus { get { return user_status; } }
	public CUserStone UserStone { get { return user_stone; } }
	public CMergeUserTeam[] UserTeamList { get { return user_team_list; } }
    public CMergeUserRods[] MergeUserRods { get { return merge_user_rods; } }
	public CUserRodMaterials[] UserRodMaterials { get { return user_rod_materials; } }
	public CUserUnits[] UserUnitArray { get { return user_unit_array; } }
	public CMergeUserQuestProgresses[] MergeUserQuestProgresses { get { return merge_user_quest_progresses; } }
	public InformationMasters[] InformationMaster { get { return information_masters; } }
	public CItemList[] ItemList { get { return item_list; } }
	public CLoginBonusRewardPriorityMaster LoginBonusRewardPriorityMaster { get { return login_bonus_reward_priority_master; } }
	public CUserLoginManager UserLoginManager { get { return user_login_manager; } }

    #endregion

    #region 変換

    /// <summary>
    /// Every converter reads the same body on its own, so these assignments can be reordered
    /// freely.
    /// </summary>
    protected override void ConvertToModel(IDictionary body)
    {
        user_master                     = CUserMaster.ConvertToModelSingle(body);
		// Read from the top level of the body as an integer.
		total_login_reward_flag         = GetInteger(body, "total_login_reward_flag");
		// Carries the server-side tutorial progress; UserSetTutorialStepPost sends progress_no to
		// change it.
		tutorial_step                   = GetInteger(body, "tutorial_step");
		user_status                     = CUserStatus.ConvertToModelSingle(body);
		user_stone                      = CUserStone.ConvertToModelSingle(body);
		user_team_list                  = CMergeUserTeam.ConvertToModel(body);
        merge_user_rods                 = CMergeUserRods.ConvertToModel(body);
		user_rod_materials              = CUserRodMaterials.ConvertToModel(body);
		user_unit_array                 = CUserUnits.ConvertToModel(body);
		merge_user_quest_progresses     = CMergeUserQuestProgresses.ConvertToModel(body);
		information_masters             = InformationMasters.ConvertToModel(body);
		item_list                       = null;
		login_bonus_reward_priority_master = CLoginBonusRewardPriorityMaster.ConvertToModelSingle(body);
		user_login_manager              = CUserLoginManager.ConvertToModelSingle(body);
    }

    #endregion
}
