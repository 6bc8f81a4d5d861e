/*
 * Registers the user's birth year and month on deposit/set_charge_rating_info. SetBirthYear and
 * SetBirthMonth each add one integer parameter, and the reply model reads nothing back.
 */
using System;

/// <summary>
/// 課金 年齢登録
/// </summary>
public class DepositSetChargeRatingInfoPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public DepositSetChargeRatingInfoPost()
		: base(new DepositSetChargeRatingInfoReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "deposit/set_charge_rating_info"; } }
	public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

	Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	public void SetBirthYear(int _birth_year)
	{
		this.AddParam("birth_year", _birth_year);
	}

	/// <summary>
	/// The month is added as a plain integer, with no range check here.
	/// </summary>
	public void SetBirthMonth(int _birth_month)
	{
		this.AddParam("birth_month", _birth_month);
	}
}
