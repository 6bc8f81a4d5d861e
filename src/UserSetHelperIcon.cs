/*
 * Builds the authenticated, encrypted request for user/set_helper_icon.php, which sends a main and
 * a sub unit number. UserSetHelperIconReceived reads nothing from the body, so success or failure
 * comes only from the header result.
 */
using System.Collections;
using System.Collections.Generic;

public class UserSetHelperIconPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public UserSetHelperIconPost()
		: base(new UserSetHelperIconReceived(), isAuthenticated: true, isNetworkEncrypt: true)
	{
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/set_helper_icon.php"; } }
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
	/// main_user_units_numberをセットする.
	/// </summary>
	/// <param name="_main_user_units_number">
	/// メインユーザのユニット番号
	/// </param>
	public void SetMainUserUnitsNumber(int _main_user_units_number)
	{
		// Main and sub are separate parameters, and each is sent only if its setter is called.
		this.AddParam("main_user_units_number", _main_user_units_number);
	}

	/// <summary>
	/// sub_user_units_numberをセットする.
	/// </summary>
	/// <param name="_sub_user_units_number">
	/// サブユーザのユニット番号
	/// </param>
	public void SetSubUserUnitsNumber(int _sub_user_units_number)
	{
		this.AddParam("sub_user_units_number", _sub_user_units_number);
	}
}

public class UserSetHelperIconReceived : WWWReceivedBaseModel
{
    /// <summary>
    /// Left empty on purpose, because this endpoint returns no data the client keeps.
    /// </summary>
    protected override void ConvertToModel(IDictionary body)
    {}
}
