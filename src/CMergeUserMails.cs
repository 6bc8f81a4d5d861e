/*
 * Turns a decoded server response into read-only mail entries under the key "merge_user_mails".
 * ConvertToModel builds one object per list element, and ConvertToModelSingle builds one from a
 * dictionary under the same key. Fields are read through WWWReceivedBaseModel getters.
 */
using System.Collections;
using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// マージユーザメール
/// </summary>
public class CMergeUserMails
{
	#region 変数
	private int m_number;
	/// <summary>
	/// Stored exactly as received; nothing in this class substitutes it into Title or Message.
	/// </summary>
	private int m_replacement_numeric_value;
	private string m_title;
	private string m_message;
	/// <summary>
	/// Parsed through GetDateTime, while the send time below is kept as text.
	/// </summary>
	private DateTime m_limit_datetime;
	private int m_receipt_flag;
	private int m_view_flag;
	/// <summary>
	/// Read with GetString and kept as the raw string, so callers must parse it themselves if they
	/// compare it with LimitDatetime.
	/// </summary>
	private string m_send_datetime;
	#endregion

	
	/// <summary>
	/// Instances are only filled by the static converters, because the fields are private and have
	/// no setters.
	/// </summary>
	public CMergeUserMails(){}
	
	#region プロパティ
	/// <summary>
	/// ユーザメール管理番号
	/// </summary>
	public int Number
	{
		get
		{
			return m_number;
		}
	}
	/// <summary>
	/// 置換数値
	/// </summary>
	public int ReplacementNumericValue
	{
		get
		{
			return m_replacement_numeric_value;
		}
	}
	/// <summary>
	/// タイトル
	/// </summary>
	public string Title
	{
		get
		{
			return m_title;
		}
	}
	/// <summary>
	/// メッセージ
	/// </summary>
	public string Message
	{
		get
		{
			return m_message;
		}
	}
	/// <summary>
	/// 受取期限
	/// </summary>
	public DateTime LimitDatetime
	{
		get
		{
			return m_limit_datetime;
		}
	}
	/// <summary>
	/// 報酬受取フラグ
	/// </summary>
	public int ReceiptFlag
	{
		get
		{
			return m_receipt_flag;
		}
	}
	/// <summary>
	/// メール閲覧フラグ
	/// </summary>
	public int ViewFlag
	{
		get
		{
			return m_view_flag;
		}
	}
	/// <summary>
	/// 送信日時
	/// </summary>
	public string SendDatetime
	{
		get
		{
			return m_send_datetime;
		}
	}
	#endregion
	
	/// <summary>
	/// Array型のレスポンスからArray型のモデルに変換
	/// </summary>
	public static CMergeUserMails[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_user_mails");
		// A null list returns null instead of an empty array.
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// One element per list entry in the same order; an empty list produces a zero-length
		// array.
		CMergeUserMails[] array = new CMergeUserMails[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			// The as cast yields null for a non-dictionary entry, and that null is handed to each
			// getter.
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeUserMails mergeUserMails = new CMergeUserMails();
						
			mergeUserMails.m_number = WWWReceivedBaseModel.GetInteger(itemData, "number");
			mergeUserMails.m_replacement_numeric_value = WWWReceivedBaseModel.GetInteger(itemData, "replacement_numeric_value");
			mergeUserMails.m_title = WWWReceivedBaseModel.GetString(itemData, "title");
			mergeUserMails.m_message = WWWReceivedBaseModel.GetString(itemData, "message");
			mergeUserMails.m_limit_datetime = WWWReceivedBaseModel.GetDateTime(itemData, "limit_datetime");
			mergeUserMails.m_receipt_flag = WWWReceivedBaseModel.GetInteger(itemData, "receipt_flag");
			mergeUserMails.m_view_flag = WWWReceivedBaseModel.GetInteger(itemData, "view_flag");
			mergeUserMails.m_send_datetime = WWWReceivedBaseModel.GetString(itemData, "send_datetime");
						
			array[i] = mergeUserMails;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeUserMails ConvertToModelSingle(IDictionary dict)
	{
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_user_mails");
		if (singeData == null)
		{
			return null;
		}

		// Same key-to-field mapping as the array path, including the string-typed send time.
		CMergeUserMails mergeUserMails = new CMergeUserMails()
			{
				m_number = WWWReceivedBaseModel.GetInteger(singeData, "number"),
				m_replacement_numeric_value = WWWReceivedBaseModel.GetInteger(singeData, "replacement_numeric_value"),
				m_title = WWWReceivedBaseModel.GetString(singeData, "title"),
				m_message = WWWReceivedBaseModel.GetString(singeData, "message"),
				m_limit_datetime = WWWReceivedBaseModel.GetDateTime(singeData, "limit_datetime"),
				m_receipt_flag = WWWReceivedBaseModel.GetInteger(singeData, "receipt_flag"),
				m_view_flag = WWWReceivedBaseModel.GetInteger(singeData, "view_flag"),
				m_send_datetime = WWWReceivedBaseModel.GetString(singeData, "send_datetime"),
			};
	
		return mergeUserMails;
	}
}
