/*
 * Reply model of a charge cancel; nothing is read from its response body.
 */
using System.Collections;

/// <summary>
/// 課金 キャンセル
/// </summary>
public class DepositChargeCancelReceived : WWWReceivedBaseModel
{
	#region 変換

	/// <summary>
	/// The body's entries are ignored here, whatever they contain.
	/// </summary>
	protected override void ConvertToModel(IDictionary body)
	{
	}

	#endregion
}
