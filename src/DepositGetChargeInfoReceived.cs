/*
 * Reads has_paid_jewel and has_free_jewel as integers, the same two keys and types that
 * DepositChargeEndReceived reads from the charge_end reply.
 */
using System.Collections;

/// <summary>
/// 課金 所持ジュエル取得
/// </summary>
public class DepositGetChargeInfoReceived : WWWReceivedBaseModel
{
	#region 変数

	private int has_paid_jewel;
	private int has_free_jewel;

	#endregion

	#region プロパティ

	public int HasPaidJewel { get { return has_paid_jewel; } }
	public int HasFreeJewel { get { return has_free_jewel; } }

	#endregion

	#region 変換

	protected override void ConvertToModel(IDictionary body)
	{
		has_paid_jewel = GetInteger(body, "has_paid_jewel");
		has_free_jewel = GetInteger(body, "has_free_jewel");
	}

	#endregion
}
