/*
 * Builds the authenticated, encrypted request for rod/extend.php. RodExtendPost pairs itself with
 * a fresh RodExtendReceived in its constructor and adds rod_series_masters_id and extend_number as
 * parameters. After the response arrives, RodExtendReceived fills the user status, the merged rod
 * list and the rod materials from the body.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 開放用ノーマルロッド強化
/// </summary>
public class RodExtendPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public RodExtendPost()
        : base(new RodExtendReceived(), isAuthenticated: true, isNetworkEncrypt: true)
	{
    }

	#region IWWWOperator

	public override string ApiName { get { return "rod/extend.php"; } }
    /// <summary>
    /// Gives the same relative path as ApiName, so the two values cannot drift apart.
    /// </summary>
    public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

    /// <summary>
    /// Explicit interface implementation that forwards to the base model's OnReceivedResponseEvent,
    /// so both routes read and write one handler.
    /// </summary>
    System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	/// <summary>
	/// rod_series_masters_idをセットする.
	/// </summary>
	/// <param name="_rod_series_masters_id">
	/// 杖シリーズマスターID
	/// </param>
	public void SetRodSeriesMastersId(int _rod_series_masters_id)
	{
		this.AddParam("rod_series_masters_id", _rod_series_masters_id);
	}

	/// <summary>
	/// extend_numberをセットする.
	/// </summary>
	/// <param name="_extend_number">
	/// 開放用の杖強化に必要な素材数
	/// </param>
	public void SetExtendNumber(int _extend_number)
	{
		this.AddParam("extend_number", _extend_number);
	}
}

/// <summary>
/// 開放用ノーマルロッド強化
/// </summary>
public class RodExtendReceived : WWWReceivedBaseModel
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

	#endregion

	#region プロパティ

	public CUserStatus UserStatus { get { return user_status; } }
	public CMergeUserRods[] MergeUserRods { get { return merge_user_rods; } }
	public CUserRodMaterials[] UserRodMaterials { get { return user_rod_materials; } }

	#endregion

	#region 変換

	/// <summary>
	/// Each converter reads its own part of the same body, so the three assignments do not depend
	/// on their order.
	/// </summary>
	protected override void ConvertToModel(IDictionary body)
	{
		user_status					= CUserStatus.ConvertToModelSingle(body);
		merge_user_rods				= CMergeUserRods.ConvertToModel(body);
		user_rod_materials			= CUserRodMaterials.ConvertToModel(body);
	}

	#endregion
}
