/*
 * Turns a decoded server response into per-world quest progress objects under the key
 * "merge_user_quest_progresses". ConvertToModel maps each list element, and ConvertToModelSingle
 * maps one dictionary under the same key. All four values come straight from WWWReceivedBaseModel
 * getters.
 */
using System.Collections;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// マージユーザクエスト進捗情報
/// </summary>
public class CMergeUserQuestProgresses
{
	#region 変数
	private int m_quest_type_masters_id;
	private int m_quest_world_masters_id;
	private int m_world_clear_flag;
	/// <summary>
	/// Protected while the other three fields are private, so a subclass can change only the stage
	/// text.
	/// </summary>
	protected string m_stage_information_ssv;
	#endregion

	
	/// <summary>
	/// Only the converters, or a subclass for the stage text, assign these fields.
	/// </summary>
	public CMergeUserQuestProgresses(){}
	
	#region プロパティ
	/// <summary>
	/// クエスト種類マスター
	/// </summary>
	public int QuestTypeMastersId
	{
		get
		{
			return m_quest_type_masters_id;
		}
	}
	/// <summary>
	/// クエストワールドマスターID
	/// </summary>
	public int QuestWorldMastersId
	{
		get
		{
			return m_quest_world_masters_id;
		}
	}
	/// <summary>
	/// ワールドクリアフラグ（0：未クリア、1：クリア済み）
	/// </summary>
	public int WorldClearFlag
	{
		get
		{
			return m_world_clear_flag;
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
	public static CMergeUserQuestProgresses[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_user_quest_progresses");
		// Null is returned when no list is found, so callers see no empty array in that case.
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// One slot per list element; an empty list gives a zero-length array, and order follows
		// the response.
		CMergeUserQuestProgresses[] array = new CMergeUserQuestProgresses[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			// A non-dictionary element is cast to null and passed to the getters as is.
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeUserQuestProgresses mergeUserQuestProgresses = new CMergeUserQuestProgresses();
						
			mergeUserQuestProgresses.m_quest_type_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "quest_type_masters_id");
			mergeUserQuestProgresses.m_quest_world_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "quest_world_masters_id");
			mergeUserQuestProgresses.m_world_clear_flag = WWWReceivedBaseModel.GetInteger(itemData, "world_clear_flag");
			mergeUserQuestProgresses.m_stage_information_ssv = WWWReceivedBaseModel.GetString(itemData, "stage_information_ssv");
						
			array[i] = mergeUserQuestProgresses;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeUserQuestProgresses ConvertToModelSingle(IDictionary dict)
	{
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_user_quest_progresses");
		if (singeData == null)
		{
			return null;
		}

		// Same mapping as the array path, applied to a single dictionary.
		CMergeUserQuestProgresses mergeUserQuestProgresses = new CMergeUserQuestProgresses()
			{
				m_quest_type_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "quest_type_masters_id"),
				m_quest_world_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "quest_world_masters_id"),
				m_world_clear_flag = WWWReceivedBaseModel.GetInteger(singeData, "world_clear_flag"),
				m_stage_information_ssv = WWWReceivedBaseModel.GetString(singeData, "stage_information_ssv"),
			};
	
		return mergeUserQuestProgresses;
	}
}
