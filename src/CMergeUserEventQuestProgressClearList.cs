/*
 * Turns a decoded server response into read-only event-quest clear-progress objects under the key
 * "merge_user_event_quest_progress_clear_list". ConvertToModel maps each list element to one
 * object. ConvertToModelSingle maps a single dictionary under the same key.
 */
using System.Collections;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// リレーションイベントクエスト進行クリアーリスト
/// </summary>
public class CMergeUserEventQuestProgressClearList
{
	#region 変数
	private int m_ranking_type;
	private int m_xxx_ranking_quest_term_masters_id;
	private int m_aggregate_type;
	/// <summary>
	/// The double underscore in this field name also appears in the response key it is read from,
	/// so renaming either side changes the lookup.
	/// </summary>
	private int m_lastest_clear__xxx_ranking_quest_stage_masters_id;
	/// <summary>
	/// Kept as the raw string from GetString; nothing in this class splits or parses it.
	/// </summary>
	private string m_stage_information_ssv;
	#endregion

	
	/// <summary>
	/// Only the static converters assign the private fields, so instances are read-only for
	/// everyone else.
	/// </summary>
	public CMergeUserEventQuestProgressClearList(){}
	
	#region プロパティ
	/// <summary>
	/// ランキングの種類
	/// </summary>
	public int RankingType
	{
		get
		{
			return m_ranking_type;
		}
	}
	/// <summary>
	/// リレーションクエストランキングマスター ID
	/// </summary>
	public int XxxRankingQuestTermMastersId
	{
		get
		{
			return m_xxx_ranking_quest_term_masters_id;
		}
	}
	/// <summary>
	/// 集計の種類
	/// </summary>
	public int AggregateType
	{
		get
		{
			return m_aggregate_type;
		}
	}
	/// <summary>
	/// 最新クリアのリレーションクエストステージマスター ID
	/// </summary>
	public int LastestClearXxxRankingQuestStageMastersId
	{
		get
		{
			return m_lastest_clear__xxx_ranking_quest_stage_masters_id;
		}
	}
	/// <summary>
	/// ステージ情報（SSV）
	/// </summary>
	public string StageInformationSsv
	{
		get
		{
			return m_stage_information_ssv;
		}
	}
	#endregion
	
	/// <summary>
	/// Array型のレスポンスからArray型のモデルに変換
	/// </summary>
	public static CMergeUserEventQuestProgressClearList[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_user_event_quest_progress_clear_list");
		// A null list leads to a null return, not an empty array.
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// One slot per list element keeps response order; an empty list gives a zero-length array.
		CMergeUserEventQuestProgressClearList[] array = new CMergeUserEventQuestProgressClearList[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			// A non-dictionary element becomes null through the as cast and is still passed to the
			// getters.
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeUserEventQuestProgressClearList mergeUserEventQuestProgressClearList = new CMergeUserEventQuestProgressClearList();
						
			mergeUserEventQuestProgressClearList.m_ranking_type = WWWReceivedBaseModel.GetInteger(itemData, "ranking_type");
			mergeUserEventQuestProgressClearList.m_xxx_ranking_quest_term_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "xxx_ranking_quest_term_masters_id");
			mergeUserEventQuestProgressClearList.m_aggregate_type = WWWReceivedBaseModel.GetInteger(itemData, "aggregate_type");
			// The key string keeps the double underscore exactly as in the field name.
			mergeUserEventQuestProgressClearList.m_lastest_clear__xxx_ranking_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "lastest_clear__xxx_ranking_quest_stage_masters_id");
			mergeUserEventQuestProgressClearList.m_stage_information_ssv = WWWReceivedBaseModel.GetString(itemData, "stage_information_ssv");
						
			array[i] = mergeUserEventQuestProgressClearList;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeUserEventQuestProgressClearList ConvertToModelSingle(IDictionary dict)
	{
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_user_event_quest_progress_clear_list");
		if (singeData == null)
		{
			return null;
		}

		// Same field-to-key mapping as the array path, applied to one dictionary.
		CMergeUserEventQuestProgressClearList mergeUserEventQuestProgressClearList = new CMergeUserEventQuestProgressClearList()
			{
				m_ranking_type = WWWReceivedBaseModel.GetInteger(singeData, "ranking_type"),
				m_xxx_ranking_quest_term_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "xxx_ranking_quest_term_masters_id"),
				m_aggregate_type = WWWReceivedBaseModel.GetInteger(singeData, "aggregate_type"),
				m_lastest_clear__xxx_ranking_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "lastest_clear__xxx_ranking_quest_stage_masters_id"),
				m_stage_information_ssv = WWWReceivedBaseModel.GetString(singeData, "stage_information_ssv"),
			};
	
		return mergeUserEventQuestProgressClearList;
	}
}
