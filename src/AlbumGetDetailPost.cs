/*
 * Builds the album/get_detail request. The caller sets the unit master id with SetUnitMastersId,
 * and the reply is parsed into the AlbumGetDetailReceived handed to the base constructor.
 * RequestURL is just the API name, and the explicit IWWWPostReceiver property forwards to the base
 * OnReceivedResponseEvent.
 */
using System;

/// <summary>
/// 図鑑詳細取得
/// </summary>
public class AlbumGetDetailPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public AlbumGetDetailPost()
		: base(new AlbumGetDetailReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "album/get_detail"; } }
	public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

	Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	public void SetUnitMastersId(int _unit_masters_id)
	{
		this.AddParam("unit_masters_id", _unit_masters_id);
	}
}
