/*
 * Sends native_token and uuid as a UTF-8 JSON body instead of through AddParam. The Set methods
 * fill the body dictionary, GenerateCallback serializes it when the request bytes are built, and
 * ConvertCallback decodes the reply bytes as UTF-8 text. RequestURL uses the URL given to SetURL.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ブリッジからネイティブへのセッション追加.
/// get_native_token で受け取ったURLへ、JSON本文(native_token, uuid)をBridge通関で送る.
/// </summary>
public class BridgeNativeSessionCreatePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	private string url = string.Empty;
	private Dictionary<string, object> body = new Dictionary<string, object>();

	public BridgeNativeSessionCreatePost()
		: base(new BridgeNativeSessionCreateReceived(), false, false, isNetworkEncrypt: false)
	{
		PostFunctionType = WWWManager.ePostFunctionType.Bridge;
		// The lambda reads body only when it is invoked, so any SetUUID or SetNativeToken call
		// made before the request is built is still included.
		GenerateCallback = () => System.Text.Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(body));
		ConvertCallback  = (byte[] data) => System.Text.Encoding.UTF8.GetString(data);
	}

	#region IWWWOperator

	public override string ApiName { get { return "bridge/native/session/create"; } }
	/// <summary>
	/// Declared new, so it hides the base member. While url is null or empty it falls back to the
	/// API name.
	/// </summary>
	public new string RequestURL { get { return string.IsNullOrEmpty(url) ? this.ApiName : url; } }

	#endregion

	#region IWWWPostReceiver

	Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	public void SetURL(string _url)
	{
		url = _url;
	}

	public void SetUUID(string _uuid)
	{
		body["uuid"] = _uuid;
	}

	public void SetNativeToken(string _native_token)
	{
		body["native_token"] = _native_token;
	}
}
