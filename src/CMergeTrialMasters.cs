/*
 * Turns a decoded server response into read-only trial-progress objects under the key
 * "merge_trial_masters". ConvertToModel builds one object per list element, and
 * ConvertToModelSingle builds one from a dictionary. Each object's item list is built by
 * CItemList.ConvertToModel from the same entry dictionary.
 */
using System.Collections;
using System;
using System.Security.Cryptography;

/// <summary>
/// リレーション試練固有マスター
/// </summary>
public class CMergeTrialMasters
{
	#region 変数
	private int m_xxx_trial_masters_id;
	private DateTime m_close_datetime;
	private int m_trial_type_masters_id;
	private int m_trial_masters_id;
	/// <summary>
	/// Success, progress and receipt values are stored as the raw integers from the response; no
	/// range or flag value is checked here.
	/// </summary>
	private int m_success_flag;
	private int m_progress_count;
	private int m_receipt_flag;
	/// <summary>
	/// Whatever CItemList.ConvertToModel returns for the entry dictionary is stored here without
	/// any check.
	/// </summary>
	private CItemList[] m_item_list;
	#endregion

	
	/// <summary>
	/// Private fields behind getter-only properties mean the static converters are the only
	/// writers; a bare instance keeps 0, null and DateTime.MinValue.
	/// </summary>
	public CMergeTrialMasters(){}
	
	#region プロパティ
	/// <summary>
	/// リレーション試練固有マスター ID
	/// </summary>
	public int XxxTrialMastersId
	{
		get
		{
			return m_xxx_trial_masters_id;
		}
	}
	/// <summary>
	/// 締め切り日時
	/// </summary>
	public DateTime CloseDatetime
	{
		get
		{
			return m_close_datetime;
		}
	}
	/// <summary>
	/// 試練タイプマスター ID
	/// </summary>
	public int TrialTypeMastersId
	{
		get
		{
			return m_trial_type_masters_id;
		}
	}
	/// <summary>
	/// 試練マスター ID
	/// </summary>
	public int TrialMastersId
	{
		get
		{
			return m_trial_masters_id;
		}
	}
	/// <summary>
	/// 試練クリア達成フラグ
	/// </summary>
	public int SuccessFlag
	{
		get
		{
			return m_success_flag;
		}
	}
	/// <summary>
	/// 現在の達成数（対象モンスター討伐数など）
	/// </summary>
	public int ProgressCount
	{
		get
		{
			return m_progress_count;
		}
	}
	/// <summary>
	/// 試練報酬受取フラグ
	/// </summary>
	public int ReceiptFlag
	{
		get
		{
			return m_receipt_flag;
		}
	}
	/// <summary>
	/// マルチアイテムの内容
	/// </summary>
	public CItemList[] ItemList
	{
		get
		{
			return m_item_list;
		}
	}
	#endregion
	
	/// <summary>
	/// Array型のレスポンスからArray型のモデルに変換
	/// </summary>
	public static CMergeTrialMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_trial_masters");
		// A missing list returns null rather than an empty array.
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// The array length equals the list count, so order is kept and an empty list yields a
		// zero-length array.
		CMergeTrialMasters[] array = new CMergeTrialMasters[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			// The as cast gives null for a non-dictionary element, and that null is then passed to
			// each getter and to CItemList.ConvertToModel.
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeTrialMasters mergeTrialMasters = new CMergeTrialMasters();
						
			mergeTrialMasters.m_xxx_trial_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "xxx_trial_masters_id");
			mergeTrialMasters.m_close_datetime = WWWReceivedBaseModel.GetDateTime(itemData, "close_datetime");
			mergeTrialMasters.m_trial_type_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "trial_type_masters_id");
			mergeTrialMasters.m_trial_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "trial_masters_id");
			mergeTrialMasters.m_success_flag = WWWReceivedBaseModel.GetInteger(itemData, "success_flag");
			mergeTrialMasters.m_progress_count = WWWReceivedBaseModel.GetInteger(itemData, "progress_count");
			mergeTrialMasters.m_receipt_flag = WWWReceivedBaseModel.GetInteger(itemData, "receipt_flag");
			// Receives the item dictionary, so item lists are looked up per trial entry and not on
			// the outer response.
			mergeTrialMasters.m_item_list = CItemList.ConvertToModel(itemData);
						
			array[i] = mergeTrialMasters;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeTrialMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_trial_masters");
		if (singeData == null)
		{
			return null;
		}

		// Fills the same fields from the same keys as the array path, but from one dictionary
		// under "merge_trial_masters".
		CMergeTrialMasters mergeTrialMasters = new CMergeTrialMasters()
			{
				m_xxx_trial_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "xxx_trial_masters_id"),
				m_close_datetime = WWWReceivedBaseModel.GetDateTime(singeData, "close_datetime"),
				m_trial_type_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "trial_type_masters_id"),
				m_trial_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "trial_masters_id"),
				m_success_flag = WWWReceivedBaseModel.GetInteger(singeData, "success_flag"),
				m_progress_count = WWWReceivedBaseModel.GetInteger(singeData, "progress_count"),
				m_receipt_flag = WWWReceivedBaseModel.GetInteger(singeData, "receipt_flag"),
				m_item_list = CItemList.ConvertToModel(singeData),
			};
	
		return mergeTrialMasters;
	}
}
