/// <summary>
/// Shared request logic for gacha prize calls. A subclass passes in its response parser and
/// overrides ApiName, and each of the four setters adds one integer form parameter through
/// AddParam.
/// </summary>
public class GachaGetPrizePostBase : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public GachaGetPrizePostBase(WWWReceivedBaseModel _receive) : base(_receive, true, true) {
	}

	/// <summary>
	/// Empty here; because RequestURL reads this virtual property, it returns the subclass path at
	/// run time.
	/// </summary>
	public override string ApiName {
		get { return string.Empty; }
	}

	public string RequestURL{get{ return ApiName;}}
   
	public void SetGachaMastersID(int _gacha_masters_id)
	{
		AddParam("gacha_masters_id", _gacha_masters_id);
	}
	
	public void SetAttributeMastersId(int _attribute_masters_id)
	{
		AddParam("attribute_masters_id", _attribute_masters_id);
	}

	public void SetIsSingleFlag(int _is_single_flag)
	{
		AddParam("is_single_flag", _is_single_flag);
	}
	public void SetIsCompensationFlag(int _is_compensation_flag)
	{
		AddParam("is_compensation_flag", _is_compensation_flag);
	}

	/// <summary>
	/// Forwards to the inherited OnReceivedResponseEvent, so a handler set through IWWWPostReceiver
	/// is the same one the base class holds.
	/// </summary>
	System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get { return OnReceivedResponseEvent; }
		set { OnReceivedResponseEvent = value; }
	}
}
