/*
 * Builds the deposit/get_charge_info request, which takes no parameters. Its reply model holds the
 * paid and free jewel counts. RequestURL is the API name, and the receiver property forwards to
 * the base event.
 */
using System;

/// <summary>
/// 課金 所持ジュエル取得
/// </summary>
public class DepositGetChargeInfoPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public DepositGetChargeInfoPost()
		: base(new DepositGetChargeInfoReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "deposit/get_charge_info"; } }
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
