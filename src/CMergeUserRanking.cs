/*
 * Turns the "merge_user_ranking" part of a decoded response into order-number and point pairs,
 * either one per list element through ConvertToModel or one from a dictionary through
 * ConvertToModelSingle. Both values are plain integers read through
 * WWWReceivedBaseModel.GetInteger.
 */
using System.Collections;
using System.Security.Cryptography;

/// <summary>
/// リレーションユーザの順位を返す
/// </summary>
public class CMergeUserRanking
{
	#region 変数
	private int m_order_no;
	private int m_acquire_point;
	#endregion

	
	public CMergeUserRanking(){}
	
	#region プロパティ
	/// <summary>
	/// リレーションユーザの順位
	/// </summary>
	public int OrderNo
	{
		get
		{
			return m_order_no;
		}
	}
	/// <summary>
	/// 獲得ポイント
	/// </summary>
	public int AcquirePoint
	{
		get
		{
			return m_acquire_point;
		}
	}
	#endregion
	
	/// <summary>
	/// Array型のレスポンスからArray型のモデルに変換
	/// </summary>
	public static CMergeUserRanking[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_user_ranking");
		// A missing list returns null rather than an empty array.
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// The array keeps the list's order and length, so an empty list yields length 0.
		CMergeUserRanking[] array = new CMergeUserRanking[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeUserRanking mergeUserRanking = new CMergeUserRanking();
						
			mergeUserRanking.m_order_no = WWWReceivedBaseModel.GetInteger(itemData, "order_no");
			mergeUserRanking.m_acquire_point = WWWReceivedBaseModel.GetInteger(itemData, "acquire_point");
						
			array[i] = mergeUserRanking;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeUserRanking ConvertToModelSingle(IDictionary dict)
	{
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_user_ranking");
		if (singeData == null)
		{
			return null;
		}

		// Same two keys as the array path, read from one dictionary.
		CMergeUserRanking mergeUserRanking = new CMergeUserRanking()
			{
				m_order_no = WWWReceivedBaseModel.GetInteger(singeData, "order_no"),
				m_acquire_point = WWWReceivedBaseModel.GetInteger(singeData, "acquire_point"),
			};
	
		return mergeUserRanking;
	}
}
