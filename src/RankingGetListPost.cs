/*
 * Requests a ranking list selected by type, term and display mode. It parses the player's own
 * order and points, the term master and the ranked entries.
 */
using System.Collections;
public class RankingGetListPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public RankingGetListPost():base(new RankingGetListReceived(),true,true){}
	public override string ApiName{ get { return "ranking/get_list.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	/// <summary>
	/// Each of these three setters sends its integer unchanged under its own key.
	/// </summary>
	public void SetType(int _type ){
		 AddParam( "type",_type);
	}
	public void SetTerm(int _term ){
		 AddParam( "term",_term);
	}
	public void SetDispMode(int _disp_mode){
		 AddParam( "disp_mode",_disp_mode);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class RankingGetListReceived:WWWReceivedBaseModel{
	protected int m_my_order_no;
	 public int MyOrderNo
	{
		get { return m_my_order_no;}
	}
	protected int m_my_acquire_point;
	 public int MyAcquirePoint
	{
		get { return m_my_acquire_point;}
	}
	protected CMergeRankingQuestTermMaster m_merge_ranking_quest_term_master;
	 public CMergeRankingQuestTermMaster MergeRankingQuestTermMaster
	{
		get { return m_merge_ranking_quest_term_master;}
	}
	protected CRankingList[] m_ranking_list;
	 public CRankingList[] RankingList
	{
		 get { return m_ranking_list;}
	}
	/// <summary>
	/// Reads the two scalar values by key, then builds the term master as one object and the
	/// ranking entries as an array, both from the whole body.
	/// </summary>
	protected override void ConvertToModel (IDictionary body)
	{
		m_my_order_no = GetInteger (body, "my_order_no");
		m_my_acquire_point = GetInteger (body, "my_acquire_point");
		m_merge_ranking_quest_term_master = CMergeRankingQuestTermMaster.ConvertToModelSingle (body);
		m_ranking_list = CRankingList.ConvertToModel(body);
	}
}
