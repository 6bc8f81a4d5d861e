/*
 * Requests the ranking history, which takes no parameters, and parses the reply into an array of
 * banner entries.
 */
using System.Collections;
public class RankingGetHistoryPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public RankingGetHistoryPost():base(new RankingGetHistoryReceived(),true,true){}
	public override string ApiName{ get { return "ranking/get_history.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class RankingGetHistoryReceived:WWWReceivedBaseModel{
	/// <summary>
	/// Null until ConvertToModel runs, and replaced as a whole on each parse.
	/// </summary>
	private CMergeRankingBannerInfo[] m_merge_ranking_banner_info = null;
	public CMergeRankingBannerInfo[] MergeRankingBannerInfo 
	{
		get {return m_merge_ranking_banner_info;}
	}
	
	protected override void ConvertToModel (IDictionary body)
	{
		m_merge_ranking_banner_info	=	CMergeRankingBannerInfo.ConvertToModel(body);
	}
}
