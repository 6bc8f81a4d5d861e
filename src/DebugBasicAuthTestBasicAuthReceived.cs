/*
 * Accepts the reply but keeps no field from it, since ConvertToModel is empty.
 */
using System.Collections;

/// <summary>
/// Basic認証テスト
/// </summary>
public class DebugBasicAuthTestBasicAuthReceived : WWWReceivedBaseModel
{
	#region 変換

	protected override void ConvertToModel(IDictionary body)
	{
	}

	#endregion
}
