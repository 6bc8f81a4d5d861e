/*
 * Builds the authenticated, encrypted request for user/set_security_key.php, with an integer
 * change_flag. UserSetSecurityKeyReceived reads the resulting security_key string.
 */
using System.Collections;

/// <summary>
/// Security key登録
/// </summary>
public class UserSetSecurityKeyPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public UserSetSecurityKeyPost()
		: base(new UserSetSecurityKeyReceived(), isAuthenticated: true, isNetworkEncrypt: true)
	{
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/set_security_key.php"; } }
    public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

    System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

    public void SetChangeFlag(int _change_flag)
    {
        // The flag is sent as given and its value is not checked here.
        this.AddParam("change_flag", _change_flag);
    }

}

/// <summary>
/// Security key登録
/// </summary>
public class UserSetSecurityKeyReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// セキュリティキー
	/// </summary>
    private string security_key;
    public string SecurityKey { get { return security_key; } }

    protected override void ConvertToModel(IDictionary body)
    {
    	// The string stays null until the response has been converted.
    	this.security_key = GetString(body, "security_key");
    }
}
