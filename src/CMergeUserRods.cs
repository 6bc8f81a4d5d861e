/*
 * Turns the "merge_user_rods" part of a decoded response into read-only rod entries.
 * ConvertToModel builds one per list element, and ConvertToModelSingle builds one from a
 * dictionary under the same key. All four values are integers read with
 * WWWReceivedBaseModel.GetInteger.
 */
using System.Collections;
using System.Security.Cryptography;

/// <summary>
/// ユーザの釣竿
/// </summary>
public class CMergeUserRods
{
	#region 変数
	private int m_user_rods_number;
	private int m_rod_masters_id;
	private int m_extend_stage;
	/// <summary>
	/// An int flag stored as received; nothing here checks that it is only 0 or 1.
	/// </summary>
	private int m_is_set_team;
	#endregion

	
	public CMergeUserRods(){}
	
	#region プロパティ
	/// <summary>
	/// ユーザ釣竿管理番号
	/// </summary>
	public int UserRodsNumber
	{
		get
		{
			return m_user_rods_number;
		}
	}
	/// <summary>
	/// 釣竿マスタID
	/// </summary>
	public int RodMastersId
	{
		get
		{
			return m_rod_masters_id;
		}
	}
	/// <summary>
	/// 釣竿拡張段階
	/// </summary>
	public int ExtendStage
	{
		get
		{
			return m_extend_stage;
		}
	}
	/// <summary>
	/// 編成時釣竿になっているかどうか（0：編成時釣竿ではない、1：編成時釣竿）
	/// </summary>
	public int IsSetTeam
	{
		get
		{
			return m_is_set_team;
		}
	}
	#endregion
	
	/// <summary>
	/// Array型のレスポンスからArray型のモデルに変換
	/// </summary>
	public static CMergeUserRods[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_user_rods");
		// A missing list makes the method return null instead of an empty array.
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// Sized to the list, so response order is kept and an empty list gives a zero-length
		// array.
		CMergeUserRods[] array = new CMergeUserRods[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeUserRods mergeUserRods = new CMergeUserRods();
						
			mergeUserRods.m_user_rods_number = WWWReceivedBaseModel.GetInteger(itemData, "user_rods_number");
			mergeUserRods.m_rod_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "rod_masters_id");
			mergeUserRods.m_extend_stage = WWWReceivedBaseModel.GetInteger(itemData, "extend_stage");
			mergeUserRods.m_is_set_team = WWWReceivedBaseModel.GetInteger(itemData, "is_set_team");
						
			array[i] = mergeUserRods;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeUserRods ConvertToModelSingle(IDictionary dict)
	{
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_user_rods");
		if (singeData == null)
		{
			return null;
		}

		// Same four keys as the array path, read from one dictionary.
		CMergeUserRods mergeUserRods = new CMergeUserRods()
			{
				m_user_rods_number = WWWReceivedBaseModel.GetInteger(singeData, "user_rods_number"),
				m_rod_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "rod_masters_id"),
				m_extend_stage = WWWReceivedBaseModel.GetInteger(singeData, "extend_stage"),
				m_is_set_team = WWWReceivedBaseModel.GetInteger(singeData, "is_set_team"),
			};
	
		return mergeUserRods;
	}
}
