/*
 * Builds the authenticated, encrypted request for unit/set_favorite.php, with the unit number and
 * a favorite flag as parameters. UnitSetFavoriteReceived reads back the user's units so the caller
 * can refresh them.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ユニットのお気に入り処理
/// </summary>
public class UnitSetFavoritePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public UnitSetFavoritePost()
        : base(new UnitSetFavoriteReceived(), isAuthenticated: true, isNetworkEncrypt: true)
    {

    }

    #region IWWWOperator

    public override string ApiName { get { return "unit/set_favorite.php"; } }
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
	/// user_units_numberをセットする.
	/// </summary>
	/// <param name="_user_units_number">
	/// ユーザのユニット番号
	/// </param>
	public void SetUserUnitsNumber(int _user_units_number)
	{
		this.AddParam("user_units_number", _user_units_number);
	}

	/// <summary>
	/// favorite_flagをセットする.
	/// 0: お気に入り解除
	/// 1: お気に入り登録
	/// </summary>
	/// <param name="_favorite_flag">
	/// お気に入りフラグ
	/// </param>
	public void SetFavoriteFlag(int _favorite_flag)
	{
		// The value is sent exactly as given, without being checked against 0 or 1.
		this.AddParam("favorite_flag", _favorite_flag);
	}
}

public class UnitSetFavoriteReceived : WWWReceivedBaseModel
{
    protected CUserUnits[] user_units;
	public CUserUnits[] UserUnits { get { return user_units; } }

    protected override void ConvertToModel(IDictionary body)
    {
		// Only the unit list is read; this response yields no other state.
		user_units = CUserUnits.ConvertToModel(body);
    }
}
