/*
 * Builds the authenticated, encrypted request for user/set_user_profile.php, which sends a name.
 * UserSetUserProfileReceived reads no data, so callers depend only on the header result.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ユーザのユーザプロフィールの登録処理
/// </summary>
public class UserSetUserProfilePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public UserSetUserProfilePost()
		: base(new UserSetUserProfileReceived(), isAuthenticated: true, isNetworkEncrypt: true)
	{
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/set_user_profile.php"; } }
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
	/// nameをセットする.
	/// </summary>
	/// <param name="_name">
	/// ユーザー名
	/// </param>
	public void SetName(string _name)
	{
		// Uses the same name key as user creation and sends the value unchecked.
		this.AddParam("name", _name);
	}
}

public class UserSetUserProfileReceived : WWWReceivedBaseModel
{
    /// <summary>
    /// Left empty because the client keeps nothing from this response body.
    /// </summary>
    protected override void ConvertToModel(IDictionary body)
    {}
}
