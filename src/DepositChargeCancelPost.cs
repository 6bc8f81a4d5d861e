/*
 * Builds the deposit/charge_cancel request. Its only parameter, bridge_trans_id, uses the same key
 * that DepositChargeBeginReceived reads. RequestURL is the API name, and the receiver property
 * forwards to the base event.
 */
using System;

/// <summary>
/// 課金 キャンセル
/// </summary>
public class DepositChargeCancelPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public DepositChargeCancelPost()
		: base(new DepositChargeCancelReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "deposit/charge_cancel"; } }
	public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

	Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	public void SetBridgeTransId(string _bridge_trans_id)
	{
		this.AddParam("bridge_trans_id", _bridge_trans_id);
	}
}
