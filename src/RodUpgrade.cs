/*
 * Builds the authenticated, encrypted request for rod/upgrade.php, with user_rods_number as its
 * only parameter. RodUpgradePost hands a new RodUpgradeReceived to the base constructor. When the
 * response arrives, that model's ConvertToModel fills the user status, rods, rod materials and the
 * team list holding the upgraded rod.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ノーマルロッド強化
/// </summary>
public class RodUpgradePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public RodUpgradePost()
		: base(new RodUpgradeReceived(), isAuthenticated: true, isNetworkEncrypt: true)
	{
    }

	#region IWWWOperator

	public override string ApiName { get { return "rod/upgrade.php"; } }
    /// <summary>
    /// Gives the same relative path as ApiName, so the endpoint is set in a single place.
    /// </summary>
    public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

    /// <summary>
    /// Forwards the interface's response handler to the base model's OnReceivedResponseEvent.
    /// </summary>
    System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	/// <summary>
	/// user_rods_numberをセットする.
	/// </summary>
	/// <param name="_user_rods_number">
	/// ユーザの杖ナンバー
	/// </param>
	public void SetUserRodsNumber(int _user_rods_number)
	{
		this.AddParam("user_rods_number", _user_rods_number);
	}
}

/// <summary>
/// ノーマルロッド強化
/// </summary>
public class RodUpgradeReceived : WWWReceivedBaseModel
{
	#region 変数

	/// <summary>
	/// ユーザ情報
	/// </summary>
	protected CUserStatus user_status;
	
	/// <summary>
	/// 杖
	/// </summary>
	protected CMergeUserRods[] merge_user_rods;
	
	/// <summary>
	/// 素材情報
	/// </summary>
	protected CUserRodMaterials[] user_rod_materials;

	/// <summary>
	/// アップグレードされた杖をセットしたチーム情報
	/// </summary>
	private CMergeUserTeam[] user_team_list;

	#endregion

	#region プロパティ

	public CUserStatus UserStatus { get { return user_status; } }
	public CMergeUserRods[] MergeUserRods { get { return merge_user_rods; } }
	public CUserRodMaterials[] UserRodMaterials { get { return user_rod_materials; } }
	public CMergeUserTeam[] UserTeamList { get { return user_team_list; } }

	#endregion

	#region 変換

	protected override void ConvertToModel(IDictionary body)
	{
		user_status					= CUserStatus.ConvertToModelSingle(body);
		merge_user_rods				= CMergeUserRods.ConvertToModel(body);
		user_rod_materials			= CUserRodMaterials.ConvertToModel(body);
		// Unlike the extend response, this one also reads team data, because teams holding the
		// upgraded rod change too.
		user_team_list				= CMergeUserTeam.ConvertToModel(body);
	}

	#endregion
}
