/*
 * Builds the debug/basic_auth/test_basic_auth request with no parameters. Its reply model reads
 * nothing from the body, and the explicit receiver property forwards to the base
 * OnReceivedResponseEvent.
 */
using System;

/// <summary>
/// Basic認証テスト
/// </summary>
public class DebugBasicAuthTestBasicAuthPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public DebugBasicAuthTestBasicAuthPost()
		: base(new DebugBasicAuthTestBasicAuthReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "debug/basic_auth/test_basic_auth"; } }
	public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

	Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion
}
