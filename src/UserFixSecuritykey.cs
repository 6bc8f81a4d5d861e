/*
 * Builds the authenticated, encrypted request for user/fix_security_key.php, which sends no
 * parameters. UserFixSecurityKeyReceived reads the security_key string from the response.
 */
using System.Collections;

/// <summary>
/// Security key修正
/// </summary>
public class UserFixSecurityKeyPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public UserFixSecurityKeyPost()
		: base(new UserFixSecurityKeyReceived(), isAuthenticated: true, isNetworkEncrypt: true)
	{
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/fix_security_key.php"; } }
    public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

    System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion
}

/// <summary>
/// Security key修正
/// </summary>
public class UserFixSecurityKeyReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// セキュリティキー
	/// </summary>
    private string security_key;
	public string SecurityKey { get { return security_key; } }

    protected override void ConvertToModel(IDictionary body)
	{
		// GetString reads security_key from the top level of the body.
		this.security_key = GetString(body, "security_key");
	}
}
