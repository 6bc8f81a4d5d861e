/*
 * Turns a decoded server response into read-only friend entries under the key
 * "merge_user_friends". ConvertToModel builds one object per list element, and
 * ConvertToModelSingle builds one from a dictionary under the same key. Every field is a plain
 * integer, string or DateTime taken from WWWReceivedBaseModel getters, with no nested models.
 */
using System.Collections;
using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// マージユーザフレンド
/// </summary>
public class CMergeUserFriends
{
	#region 変数
	private int m_user_friends_number;
	/// <summary>
	/// The double underscore here matches the "friend__user_masters_id" response key it is read
	/// from.
	/// </summary>
	private int m_friend__user_masters_id;
	/// <summary>
	/// Stored as the raw integer; the code never compares it with the 0 to 2 values listed on the
	/// property.
	/// </summary>
	private int m_status_type;
	private string m_name;
	private string m_open_unique_id;
	private int m_rank;
	private int m_unit_masters_id;
	private int m_user_units_level;
	/// <summary>
	/// Parsed by GetDateTime, unlike CMergeUserMails.SendDatetime, which stays a string.
	/// </summary>
	private DateTime m_last_action_datetime;
	#endregion

	
	/// <summary>
	/// The static converters are the only writers of these private fields, so a plain instance
	/// keeps 0, null and DateTime.MinValue.
	/// </summary>
	public CMergeUserFriends(){}
	
	#region プロパティ
	/// <summary>
	/// ユーザフレンド管理番号
	/// </summary>
	public int UserFriendsNumber
	{
		get
		{
			return m_user_friends_number;
		}
	}
	/// <summary>
	/// フレンドユーザマスタID
	/// </summary>
	public int FriendUserMastersId
	{
		get
		{
			return m_friend__user_masters_id;
		}
	}
	/// <summary>
	/// ステータスタイプ（0：申請中、1：申請待ち、2：フレンド）
	/// </summary>
	public int StatusType
	{
		get
		{
			return m_status_type;
		}
	}
	/// <summary>
	/// ゲーム内での名前
	/// </summary>
	public string Name
	{
		get
		{
			return m_name;
		}
	}
	/// <summary>
	/// プラットフォーム共通のユニークなID
	/// </summary>
	public string OpenUniqueId
	{
		get
		{
			return m_open_unique_id;
		}
	}
	/// <summary>
	/// ランク
	/// </summary>
	public int Rank
	{
		get
		{
			return m_rank;
		}
	}
	/// <summary>
	/// ユニットマスターID
	/// </summary>
	public int UnitMastersId
	{
		get
		{
			return m_unit_masters_id;
		}
	}
	/// <summary>
	/// ユーザユニットレベル
	/// </summary>
	public int UserUnitsLevel
	{
		get
		{
			return m_user_units_level;
		}
	}
	/// <summary>
	/// 最終アクセス日時
	/// </summary>
	public DateTime LastActionDatetime
	{
		get
		{
			return m_last_action_datetime;
		}
	}
	#endregion
	
	/// <summary>
	/// Array型のレスポンスからArray型のモデルに変換
	/// </summary>
	public static CMergeUserFriends[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_user_friends");
		// A missing list gives a null result, so callers must check for null as well as for length
		// 0.
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// Array size equals list count, so friend order from the response is kept; an empty list
		// yields a zero-length array.
		CMergeUserFriends[] array = new CMergeUserFriends[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			// A non-dictionary element turns into null here and is passed on to every getter
			// unchanged.
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeUserFriends mergeUserFriends = new CMergeUserFriends();
						
			mergeUserFriends.m_user_friends_number = WWWReceivedBaseModel.GetInteger(itemData, "user_friends_number");
			// The key keeps the double underscore, matching the field name.
			mergeUserFriends.m_friend__user_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "friend__user_masters_id");
			mergeUserFriends.m_status_type = WWWReceivedBaseModel.GetInteger(itemData, "status_type");
			mergeUserFriends.m_name = WWWReceivedBaseModel.GetString(itemData, "name");
			mergeUserFriends.m_open_unique_id = WWWReceivedBaseModel.GetString(itemData, "open_unique_id");
			mergeUserFriends.m_rank = WWWReceivedBaseModel.GetInteger(itemData, "rank");
			mergeUserFriends.m_unit_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "unit_masters_id");
			mergeUserFriends.m_user_units_level = WWWReceivedBaseModel.GetInteger(itemData, "user_units_level");
			mergeUserFriends.m_last_action_datetime = WWWReceivedBaseModel.GetDateTime(itemData, "last_action_datetime");
						
			array[i] = mergeUserFriends;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeUserFriends ConvertToModelSingle(IDictionary dict)
	{
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_user_friends");
		if (singeData == null)
		{
			return null;
		}

		// Mirrors the array path field for field, reading one dictionary under
		// "merge_user_friends".
		CMergeUserFriends mergeUserFriends = new CMergeUserFriends()
			{
				m_user_friends_number = WWWReceivedBaseModel.GetInteger(singeData, "user_friends_number"),
				m_friend__user_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "friend__user_masters_id"),
				m_status_type = WWWReceivedBaseModel.GetInteger(singeData, "status_type"),
				m_name = WWWReceivedBaseModel.GetString(singeData, "name"),
				m_open_unique_id = WWWReceivedBaseModel.GetString(singeData, "open_unique_id"),
				m_rank = WWWReceivedBaseModel.GetInteger(singeData, "rank"),
				m_unit_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "unit_masters_id"),
				m_user_units_level = WWWReceivedBaseModel.GetInteger(singeData, "user_units_level"),
				m_last_action_datetime = WWWReceivedBaseModel.GetDateTime(singeData, "last_action_datetime"),
			};
	
		return mergeUserFriends;
	}
}
