/*
 * Turns a decoded server response into read-only ranking-quest term objects. Both static
 * converters read the key "merge_ranking_quest_term_masters". ConvertToModel expects a list there
 * and builds one object per element, while ConvertToModelSingle expects one dictionary and builds
 * one object. Scalar fields come from WWWReceivedBaseModel getters. The two reward arrays and the
 * area master come from passing the same item dictionary to those types' own converters.
 */
using System.Collections;
using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// リレーションクエストメインフローマスター
/// </summary>
public class CMergeRankingQuestTermMaster
{
	#region 変数
	private int m_ranking_type;
	private int m_aggregate_type;
	private DateTime m_open_datetime;
	private DateTime m_close_datetime;
	private string m_detail_text;
	private int m_ranking_flag;
	/// <summary>
	/// Holds whatever CAccumulationPointRewardMasters.ConvertToModel returns for the item
	/// dictionary; it is stored without any check.
	/// </summary>
	private CAccumulationPointRewardMasters[] m_accumulation_point_reward_masters;
	private CRankingRewardMasters[] m_ranking_reward_masters;
	private string m_banner_name;
	private CXxxQuestAreaMaster m_xxx_quest_area_master;
	/// <summary>
	/// Unlike its siblings this field has no m_ prefix; it is filled from the "acquire_point" key
	/// and exposed as AcquirePoint.
	/// </summary>
	private int acquire_point;
	#endregion

	
	/// <summary>
	/// The fields are private with getter-only properties, so only the converters below set them.
	/// An instance from this constructor keeps defaults: 0, null and DateTime.MinValue.
	/// </summary>
	public CMergeRankingQuestTermMaster(){}
	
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
	/// ランキング開始日付
	/// </summary>
	public DateTime OpenDatetime
	{
		get
		{
			return m_open_datetime;
		}
	}
	/// <summary>
	/// ランキング終了日付
	/// </summary>
	public DateTime CloseDatetime
	{
		get
		{
			return m_close_datetime;
		}
	}
	/// <summary>
	/// 説明文
	/// </summary>
	public string DetailText
	{
		get
		{
			return m_detail_text;
		}
	}
	/// <summary>
	/// ランキング使用フラグ(0：使用しない、1：使用する)
	/// </summary>
	public int RankingFlag
	{
		get
		{
			return m_ranking_flag;
		}
	}
	/// <summary>
	/// 累積報酬獲得マスター
	/// </summary>
	public CAccumulationPointRewardMasters[] AccumulationPointRewardMasters
	{
		get
		{
			return m_accumulation_point_reward_masters;
		}
	}
	/// <summary>
	/// ランキング報酬マスター
	/// </summary>
	public CRankingRewardMasters[] RankingRewardMasters
	{
		get
		{
			return m_ranking_reward_masters;
		}
	}
	/// <summary>
	/// バナー画像名
	/// </summary>
	public string BannerName
	{
		get
		{
			return m_banner_name;
		}
	}
	/// <summary>
	/// リレーションクエストエリアマスター
	/// </summary>
	public CXxxQuestAreaMaster XxxQuestAreaMaster
	{
		get
		{
			return m_xxx_quest_area_master;
		}
	}
	/// <summary>
	/// 獲得ポイント
	/// </summary>
	public int AcquirePoint
	{
		get
		{
			return acquire_point;
		}
	}
	#endregion
	
	/// <summary>
	/// Array型のレスポンスからArray型のモデルに変換
	/// </summary>
	public static CMergeRankingQuestTermMaster[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_ranking_quest_term_masters");
		// A null list makes the method return null instead of an empty array, so callers must
		// handle "absent" apart from "empty".
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// Sized to the list, so an empty list gives a zero-length array, and element i of the
		// result always comes from element i of the response.
		CMergeRankingQuestTermMaster[] array = new CMergeRankingQuestTermMaster[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			// The as cast yields null for an element that is not an IDictionary, and that null is
			// passed on unchanged to every getter and converter below.
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeRankingQuestTermMaster mergeRankingQuestTermMaster = new CMergeRankingQuestTermMaster();
						
			mergeRankingQuestTermMaster.m_ranking_type = WWWReceivedBaseModel.GetInteger(itemData, "ranking_type");
			mergeRankingQuestTermMaster.m_aggregate_type = WWWReceivedBaseModel.GetInteger(itemData, "aggregate_type");
			mergeRankingQuestTermMaster.m_open_datetime = WWWReceivedBaseModel.GetDateTime(itemData, "open_datetime");
			mergeRankingQuestTermMaster.m_close_datetime = WWWReceivedBaseModel.GetDateTime(itemData, "close_datetime");
			mergeRankingQuestTermMaster.m_detail_text = WWWReceivedBaseModel.GetString(itemData, "detail_text");
			mergeRankingQuestTermMaster.m_ranking_flag = WWWReceivedBaseModel.GetInteger(itemData, "ranking_flag");
			// Nested converters receive the item dictionary, not the outer dict, so they look up
			// their own keys inside each term entry.
			mergeRankingQuestTermMaster.m_accumulation_point_reward_masters = CAccumulationPointRewardMasters.ConvertToModel(itemData);
			mergeRankingQuestTermMaster.m_ranking_reward_masters = CRankingRewardMasters.ConvertToModel(itemData);
			mergeRankingQuestTermMaster.m_banner_name = WWWReceivedBaseModel.GetString(itemData, "banner_name");
			mergeRankingQuestTermMaster.m_xxx_quest_area_master = CXxxQuestAreaMaster.ConvertToModelSingle(itemData);
			mergeRankingQuestTermMaster.acquire_point = WWWReceivedBaseModel.GetInteger(itemData, "acquire_point");
						
			array[i] = mergeRankingQuestTermMaster;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeRankingQuestTermMaster ConvertToModelSingle(IDictionary dict)
	{
		// Reads the same key that ConvertToModel reads as a list, but here expects a single
		// dictionary.
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_ranking_quest_term_masters");
		if (singeData == null)
		{
			return null;
		}

		// The object initializer may assign private fields because it runs inside the class; the
		// field set matches the array converter entry for entry.
		CMergeRankingQuestTermMaster mergeRankingQuestTermMaster = new CMergeRankingQuestTermMaster()
			{
				m_ranking_type = WWWReceivedBaseModel.GetInteger(singeData, "ranking_type"),
				m_aggregate_type = WWWReceivedBaseModel.GetInteger(singeData, "aggregate_type"),
				m_open_datetime = WWWReceivedBaseModel.GetDateTime(singeData, "open_datetime"),
				m_close_datetime = WWWReceivedBaseModel.GetDateTime(singeData, "close_datetime"),
				m_detail_text = WWWReceivedBaseModel.GetString(singeData, "detail_text"),
				m_ranking_flag = WWWReceivedBaseModel.GetInteger(singeData, "ranking_flag"),
				m_accumulation_point_reward_masters = CAccumulationPointRewardMasters.ConvertToModel(singeData),
				m_ranking_reward_masters = CRankingRewardMasters.ConvertToModel(singeData),
				m_banner_name = WWWReceivedBaseModel.GetString(singeData, "banner_name"),
				m_xxx_quest_area_master = CXxxQuestAreaMaster.ConvertToModelSingle(singeData),
				acquire_point = WWWReceivedBaseModel.GetInteger(singeData, "acquire_point"),
			};
	
		return mergeRankingQuestTermMaster;
	}
}
