/*
 * Builds the Download/GetDataBase request, whose API name is written in capitalized words rather
 * than the lower-case form of the other requests. The reply is parsed by
 * DownloadGetDataBaseReceived.
 */
using System;

/// <summary>
/// 端末DB情報登録
/// </summary>
public class DownloadGetDataBasePost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public DownloadGetDataBasePost()
		: base(new DownloadGetDataBaseReceived(), true, true)
	{
	}

	#region IWWWOperator

	public override string ApiName { get { return "Download/GetDataBase"; } }
	public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

	Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	/// <summary>
	/// Takes an int rather than a bool and adds it unchanged under realtime_download_disable.
	/// </summary>
	public void SetRealtimeDownloadDisable(int _realtime_download_disable)
	{
		this.AddParam("realtime_download_disable", _realtime_download_disable);
	}
}
