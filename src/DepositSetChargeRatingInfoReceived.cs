/*
 * Accepts the reply but keeps no field from it, since ConvertToModel is empty.
 */
using System.Collections;

/// <summary>
/// 課金 年齢登録
/// </summary>
public class DepositSetChargeRatingInfoReceived : WWWReceivedBaseModel
{
	#region 変換

	protected override void ConvertToModel(IDictionary body)
	{
	}

	#endregion
}
