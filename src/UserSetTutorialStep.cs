/*
 * Builds the authenticated, encrypted request for user/set_tutorial_step.php, which sends
 * progress_no and is_gacha_confirm. UserSetTutorialStepPost pairs itself with a new
 * UserSetTutorialStepReceived. That model reads the user status, units from the gacha, stone,
 * rods, rod materials, items and gacha prize master data from the response. A step that grants
 * nothing can leave these arrays empty or null.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ユーザのチュートリアルステップをセットする
/// </summary>
public class UserSetTutorialStepPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public UserSetTutorialStepPost()
        : base(new UserSetTutorialStepReceived(), isAuthenticated: true, isNetworkEncrypt: true)
    {
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/set_tutorial_step.php"; } }
    public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

    System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	/// <summary>
	/// progress_noをセットする.
	/// </summary>
	/// <param name="_progress_no">
    /// 進捗番号
	/// </param>
	public void SetProgressNo(int _progress_no)
	{
		// Each setter adds its own parameter, so a value is sent only if its setter is called.
		this.AddParam("progress_no", _progress_no);
	}

	/// <summary>
	/// is_gacha_confirmをセットする.
	/// </summary>
	public void SetIsGachaConfirm(int _is_gacha_confirm)
	{
		// Passed as an integer flag instead of a bool, like the other flags in these posts.
		this.AddParam("is_gacha_confirm", _is_gacha_confirm);
	}
}

public class UserSetTutorialStepReceived : WWWReceivedBaseModel
{
	#region 変数

	/// <summary>
	/// ユーザ情報
	/// </summary>
	protected CUserStatus user_status;
	
	/// <summary>
	/// ユニット情報(ガチャで取得したユニット)
	/// </summary>
	private CUserUnits[] user_units;
	
	/// <summary>
	/// 聖像情報
	/// </summary>
	protected CUserStone user_stone;
	
	/// <summary>
	/// 杖情報
	/// </summary>
	protected CMergeUserRods[] merge_user_rods;
	
	/// <summary>
	/// 素材情報
	/// </summary>
	protected CUserRodMaterials[] user_rod_materials;
    
    /// <summary>
    /// 所持アイテム情報
    /// </summary>
    private CItemList[] item_list;

    /// <summary>
    /// ガチャでゲットしたアイテムのマスターデータ
    /// </summary>
    private GachaPrizeMasters[] gacha_prize_master;

	#endregion

	#region プロパティ

	public CUserStatus UserStatus { get { return user_status; } }
	public CUserUnits[] UserUnits { get { return user_units; } }
	public CUserStone UserStone { get { return user_stone; } }
	public CMergeUserRods[] MergeUserRods { get { return merge_user_rods; } }
	public CUserRodMaterials[] UserRodMaterials { get { return user_rod_materials; } }
	public CItemList[] ItemList { get { return item_list; } }
	public GachaPrizeMasters[] GachaPrizeMaster { get { return gacha_prize_master; } }

	#endregion

	#region 変換

	/// <summary>
	/// Each converter reads its own part of the same body, so no assignment depends on another.
	/// </summary>
	protected override void ConvertToModel(IDictionary body)
	{
		user_status					= CUserStatus.ConvertToModelSingle(body);
		user_units					= CUserUnits.ConvertToModel(body);
		user_stone					= CUserStone.ConvertToModelSingle(body);
		merge_user_rods				= CMergeUserRods.ConvertToModel(body);
		user_rod_materials			= CUserRodMaterials.ConvertToModel(body);
        // Unlike the login response, this one reads the item list from the body.
        item_list                   = CItemList.ConvertToModel(body);
        gacha_prize_master          = GachaPrizeMasters.ConvertToModel(body);
	}

	#endregion
}
