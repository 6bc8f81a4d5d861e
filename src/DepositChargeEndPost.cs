/*
 * Builds the deposit/charge_end request from up to six string parameters, each added with AddParam
 * under its own key: bridge_trans_id and product_id, inapp_purchase_data with
 * inapp_data_signature, and receipt_data with transaction_id. The reply carries the paid and free
 * jewel counts.
 */
using System;

/// <summary>
/// 課金 終了
/// </summary>
public class DepositChargeEndPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public DepositChargeEndPost()
		: base(new DepositChargeEndReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "deposit/charge_end"; } }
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

	public void SetProductId(string _product_id)
	{
		this.AddParam("product_id", _product_id);
	}

	/// <summary>
	/// This method and SetInappDataSignature form one pair of keys, and SetReceiptdata with
	/// SetTransactionid form another. The class itself requires neither pair.
	/// </summary>
	public void SetInappPurchaseData(string _inapp_purchase_data)
	{
		this.AddParam("inapp_purchase_data", _inapp_purchase_data);
	}

	public void SetInappDataSignature(string _inapp_data_signature)
	{
		this.AddParam("inapp_data_signature", _inapp_data_signature);
	}

	public void SetReceiptdata(string _receipt_data)
	{
		this.AddParam("receipt_data", _receipt_data);
	}

	public void SetTransactionid(string _transaction_id)
	{
		this.AddParam("transaction_id", _transaction_id);
	}
}
