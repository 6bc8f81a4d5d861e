/*
 * Builds the deposit/get_product_list request, which takes no parameters, and hands its reply to
 * DepositGetProductListReceived. RequestURL is the API name, and the receiver property forwards to
 * the base event.
 */
using System;

/// <summary>
/// 課金 商品リスト取得
/// </summary>
public class DepositGetProductListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public DepositGetProductListPost()
		: base(new DepositGetProductListReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "deposit/get_product_list"; } }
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
