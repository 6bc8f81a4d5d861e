/*
 * Builds the request for user/get_native_token.php, which takes no parameters. Its constructor
 * disables encryption for this post and switches NetworkEncryptor to the default security key. The
 * response model reads a native token and a URL for creating a native session.
 */
using System.Collections;

/// <summary>
/// ネイティブトークン取得
/// </summary>
public class UserGetNativeTokenPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public UserGetNativeTokenPost()
		: base(new UserGetNativeTokenReceived(), isAuthenticated: true, isNetworkEncrypt: false)
	{
        // Runs when the object is constructed, so creating the post is enough to change
        // NetworkEncryptor.
        NetworkEncryptor.SetUseDefaultSecurityKey(true);
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/get_native_token.php"; } }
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
/// ネイティブトークン取得
/// </summary>
public class UserGetNativeTokenReceived : WWWReceivedBaseModel
{
    #region プロパティ

    private string m_native_token = null;
    public string NativeToken { get { return m_native_token; } }

    private string m_native_session_create_url = null;
    public string NativeSessionCreateUrl { get { return m_native_session_create_url; } }

    #endregion

    #region 変換

    /// <summary>
    /// Both strings are read from the top level of the body and stay null until this method runs.
    /// </summary>
    protected override void ConvertToModel(IDictionary body)
	{
        // ネイティブトークン
		this.m_native_token = GetString(body, "native_token");

        // ネイティブセッション生成URL
        this.m_native_session_create_url = GetString(body, "native_session_create_url");
    }

    #endregion
}
