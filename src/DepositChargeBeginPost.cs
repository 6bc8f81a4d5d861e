/*
 * Starts a purchase on deposit/charge_begin using the product id set by SetProductId. The reply
 * carries a bridge_trans_id, the same key that DepositChargeCancelPost and DepositChargeEndPost
 * send.
 */
using System;

/// <summary>
/// 課金 開始
/// </summary>
public class DepositChargeBeginPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public DepositChargeBeginPost()
		: base(new DepositChargeBeginReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "deposit/charge_begin"; } }
	public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

	Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	public void SetProductId(string _product_id)
	{
		this.AddParam("product_id", _product_id);
	}
}
