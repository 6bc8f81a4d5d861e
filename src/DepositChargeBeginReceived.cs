/*
 * Keeps the only field of the charge_begin reply, bridge_trans_id, read as a string. The cancel
 * and end requests send a parameter of the same name.
 */
using System.Collections;

/// <summary>
/// 課金 開始
/// </summary>
public class DepositChargeBeginReceived : WWWReceivedBaseModel
{
	#region 変数

	private string bridge_trans_id;

	#endregion

	#region プロパティ

	public string BridgeTransId { get { return bridge_trans_id; } }

	#endregion

	#region 変換

	protected override void ConvertToModel(IDictionary body)
	{
		bridge_trans_id = GetString(body, "bridge_trans_id");
	}

	#endregion
}
