/// <summary>
/// POST結果の受け取り
/// </summary>
public interface IWWWPostReceiver
{
	/// <summary>
	/// Settable callback that receives the transaction and its base received model.
	/// </summary>
	System.Action<HttpTransaction, WWWReceivedBaseModel> OnReceivedResponseEvent { get; set; }
}
