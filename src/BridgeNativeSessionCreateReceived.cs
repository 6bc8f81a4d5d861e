/*
 * Reads native_session_id and shared_security_key as strings from the bridge session reply and
 * exposes them read-only. No other field of the reply is kept.
 */
using System.Collections;

/// <summary>
/// ブリッジからネイティブへのセッション追加
/// </summary>
public class BridgeNativeSessionCreateReceived : WWWReceivedBaseModel
{
	#region 変数

	private string native_session_id;
	private string shared_security_key;

	#endregion

	#region プロパティ

	public string NativeSessionId { get { return native_session_id; } }
	public string SharedSecurityKey { get { return shared_security_key; } }

	#endregion

	#region 変換

	protected override void ConvertToModel(IDictionary body)
	{
		native_session_id = GetString(body, "native_session_id");
		shared_security_key = GetString(body, "shared_security_key");
	}

	#endregion
}
