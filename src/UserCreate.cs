/*
 * Builds the request for user/create.php, which sends name, push token and native session id and
 * reads back a user master id and auth key. The constructor turns off network encryption for this
 * post and also switches NetworkEncryptor to its default security key.
 */
using System.Collections;

/// <summary>
/// ユーザ仮登録
/// </summary>
public class UserCreatePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public UserCreatePost()
		: base(new UserCreateReceived(), isAuthenticated: true, isNetworkEncrypt: false)
	{
        // Runs as soon as the object is constructed, before any send, and changes NetworkEncryptor
        // as a whole rather than this post alone.
        NetworkEncryptor.SetUseDefaultSecurityKey(true);
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/create.php"; } }
    public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

    System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

    public void SetUserName(string _name)
	{
		this.AddParam("name", _name);
	}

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
/// ユーザ登録
/// </summary>
public class UserCreateReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// ユーザマスタID
	/// </summary>
    private int m_user_master_id;
	public int UserMasterID { get { return m_user_master_id; } }

	/// <summary>
	/// 認証キー
	/// </summary>
    private string m_auth_key = null;
    public string AuthKey { get { return m_auth_key; } }

    protected override void ConvertToModel(IDictionary body)
	{
		// The body key is user_masters_id, plural, although the property is called UserMasterID.
		this.m_user_master_id = GetInteger(body, "user_masters_id");
		this.m_auth_key = GetString(body, "auth_key");
	}
}
