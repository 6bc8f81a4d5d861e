/*
 * Builds the album/get_list request, which takes no parameters. RequestURL is the API name itself,
 * and the explicit receiver property forwards to the base OnReceivedResponseEvent.
 */
using System;

/// <summary>
/// 図鑑リスト取得
/// </summary>
public class AlbumGetListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public AlbumGetListPost()
		: base(new AlbumGetListReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "album/get_list"; } }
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
