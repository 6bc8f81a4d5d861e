/*
 * Turns a decoded server response into quest clear-progress objects under the key
 * "merge_user_quest_progress_clear_list". ConvertToModel maps each list element, and
 * ConvertToModelSingle maps a single dictionary under the same key. The fields are protected, so
 * derived classes can also write them, while outside code only reads through properties.
 */
using System.Collections;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// マージユーザクエスト進捗クリアーリスト
/// </summary>
public class CMergeUserQuestProgressClearList
{
	#region 変数
	/// <summary>
	/// Protected rather than private, and without the m_ prefix used in the sibling classes.
	/// </summary>
	protected int quest_world_masters_id;
	protected int world_clear_flag;
	protected int lastest_clear_quest_area_masters_area_number;
	protected int lastest_clear_quest_stage_masters_id;
	protected string stage_information_ssv;
	#endregion

	
	/// <summary>
	/// A bare instance keeps 0 and null until a converter or a subclass assigns the fields.
	/// </summary>
	public CMergeUserQuestProgressClearList(){}
	
	#region プロパティ
	/// <summary>
	/// クエストワールドマスターID
	/// </summary>
	public int QuestWorldMastersId
	{
		get
		{
			return quest_world_masters_id;
		}
	}
	/// <summary>
	/// ワールドクリアフラグ（0：未クリア、1：クリア済み）
	/// </summary>
	public int WorldClearFlag
	{
		get
		{
			return world_clear_flag;
		}
	}
	/// <summary>
	/// 最新クリアーマスロールエリアマスター エリア番号
	/// </summary>
	public int LastestClearQuestAreaMastersAreaNumber
	{
		get
		{
			return lastest_clear_quest_area_masters_area_number;
		}
	}
	/// <summary>
	/// 最新クリアーメインクエストステージマスターID
	/// </summary>
	public int LastestClearMainQuestStageMastersId
	{
		// Returns the value read from the "lastest_clear_quest_stage_masters_id" key, whatever the
		// word Main in the property name suggests.
		get
		{
			return lastest_clear_quest_stage_masters_id;
		}
	}
	/// <summary>
	/// ステージ情報（SSV）
	/// </summary>
	public string StageInformationSsv
	{
		get
		{
			return stage_information_ssv;
		}
	}
	#endregion
	
	/// <summary>
	/// Array型のレスポンスからArray型のモデルに変換
	/// </summary>
	public static CMergeUserQuestProgressClearList[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_user_quest_progress_clear_list");
		// A missing list yields null, not an empty array.
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// Sized to the list count, so element order is kept and an empty list gives length 0.
		CMergeUserQuestProgressClearList[] array = new CMergeUserQuestProgressClearList[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			// A non-dictionary element becomes null and still flows into the getters.
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeUserQuestProgressClearList mergeUserQuestProgressClearList = new CMergeUserQuestProgressClearList();
						
			mergeUserQuestProgressClearList.quest_world_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "quest_world_masters_id");
			mergeUserQuestProgressClearList.world_clear_flag = WWWReceivedBaseModel.GetInteger(itemData, "world_clear_flag");
			mergeUserQuestProgressClearList.lastest_clear_quest_area_masters_area_number = WWWReceivedBaseModel.GetInteger(itemData, "lastest_clear_quest_area_masters_area_number");
			mergeUserQuestProgressClearList.lastest_clear_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "lastest_clear_quest_stage_masters_id");
			mergeUserQuestProgressClearList.stage_information_ssv = WWWReceivedBaseModel.GetString(itemData, "stage_information_ssv");
						
			array[i] = mergeUserQuestProgressClearList;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeUserQuestProgressClearList ConvertToModelSingle(IDictionary dict)
	{
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_user_quest_progress_clear_list");
		if (singeData == null)
		{
			return null;
		}

		// The same five keys as the array path, read from one dictionary.
		CMergeUserQuestProgressClearList mergeUserQuestProgressClearList = new CMergeUserQuestProgressClearList()
			{
				quest_world_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "quest_world_masters_id"),
				world_clear_flag = WWWReceivedBaseModel.GetInteger(singeData, "world_clear_flag"),
				lastest_clear_quest_area_masters_area_number = WWWReceivedBaseModel.GetInteger(singeData, "lastest_clear_quest_area_masters_area_number"),
				lastest_clear_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "lastest_clear_quest_stage_masters_id"),
				stage_information_ssv = WWWReceivedBaseModel.GetString(singeData, "stage_information_ssv"),
			};
	
		return mergeUserQuestProgressClearList;
	}
}
