/*
 * Builds the request for user/get_bridge_url.php, with one integer type parameter. Like user
 * creation, the constructor disables encryption for this post and sets NetworkEncryptor to use its
 * default security key.
 */
using System.Collections;

/// <summary>
/// ブリッジURL取得
/// </summary>
public class UserGetBridgeUrlPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public UserGetBridgeUrlPost()
		: base(new UserGetBridgeUrlReceived(), isAuthenticated: true, isNetworkEncrypt: false)
	{
        // This is a side effect of construction and changes NetworkEncryptor as a whole.
        NetworkEncryptor.SetUseDefaultSecurityKey(true);
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/get_bridge_url.php"; } }
    public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

    System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

    public void SetType(int _type)
	{
		this.AddParam("type", _type);
	}
}

/// <summary>
/// ブリッジURL取得
/// </summary>
public class UserGetBridgeUrlReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// ブリッジURL
	/// </summary>
	protected string m_bridge_url = null;
    public string BridgeUrl { get { return m_bridge_url; } }

    protected override void ConvertToModel(IDictionary body)
	{
		// The value stays null until conversion runs.
		this.m_bridge_url = GetString(body, "bridge_url");
    }
}
