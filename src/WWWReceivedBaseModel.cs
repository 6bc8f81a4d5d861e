/*
 * Base class for parsed API responses. ConvertToModel takes the decoded response text, strips a
 * UTF-8 byte-order mark and deserializes the text with MiniJSON into the shared ReceivedHeader.
 * Only when res is 0 does it hand the dictionary to the subclass's abstract ConvertToModel. The
 * static Get helpers read typed values from dictionaries and fall back to zero, empty, null or the
 * current time instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MiniJSON;
using UnityEngine;

[System.Serializable]
public abstract class WWWReceivedBaseModel : IWWWModel
{
	private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
	private const string DateTimeFormatMill = "yyyy-MM-dd HH:mm:ss.ffffff";
	
	public struct ReceivedHeader
	{
		public int		res;
		public int		resCode;
		public long		servertime;
		public string	msg;
		public int      data_update;		
		public string   microtime;
        public int      iOSVersion;
        public int      androidVersion;
	}

	// res＋100 * パラメータのため抜き出すときは下記で押し出す.
	public readonly int DefaultErrorCode = -66666;
	public readonly string ParseErrorCode = "999999";
	
	//最後の返答
	public string Code { get; set; }
	public string JsonCode { get; set; }
	
	// ヘッダー
	protected ReceivedHeader header;
	public ReceivedHeader Header { get { return header; } }
	private string masterJson;
	public string MasterJson { get { return masterJson; } }

	protected abstract void ConvertToModel(IDictionary body);

	protected WWWReceivedBaseModel()
	{
	}
	
	public void ConvertToModel(string cryptData,bool showLog = true)
	{
		if(cryptData != null)
		{
			// 239, 187, 191 are the UTF-8 byte-order mark; when present, it is cut off before
			// MasterJson is stored and before parsing.
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(cryptData);
			if( bytes.Length >= 3 &&
			   bytes[ 0 ] == 239 &&  
			   bytes[ 1 ] == 187 &&
			   bytes[ 2 ] == 191 
			   )
			{
				cryptData = System.Text.Encoding.UTF8.GetString(bytes,3, bytes.Length - 3);
			}
		}
		
		// 復号済みの値をセット.
		masterJson = cryptData;
		
		// Null or empty text sets res to DefaultErrorCode and resCode to 66 without parsing; msg
		// is cleared only on this path.
		if( string.IsNullOrEmpty(cryptData) )
		{
			header.res = DefaultErrorCode;
			header.resCode = 66;
			header.msg = string.Empty;
			return;
		}
		
		byte [] normal = Encoding.UTF8.GetBytes(cryptData);
		if(normal == null){
			header.res = DefaultErrorCode;
			header.resCode = 66;
			return;
		}
		JsonCode = System.Text.Encoding.UTF8.GetString(normal);
		
		NewGameManager.DebugLog("jsoncode : " + JsonCode);
		
		string body = JsonCode;
		
		if( showLog)
		{
		}
		
		// Only debug builds drop the text before the first {" ; release builds parse the text as
		// it is.
		if(Debug.isDebugBuild)
		{
			// jsonの前にごみが乗っているため、これを削除する.
			int index = body.IndexOf("{\"");
			if(0 <= index)
			{
				body = body.Substring(index, body.Length - index);
			}		
			if( showLog)
			{
			}
		}

		IDictionary dict = Json.Deserialize(body) as IDictionary;
		// Any JSON that is not an object, including a top-level array, is treated like unreadable
		// text.
		if(dict==null)
		{
			header.res = DefaultErrorCode;
			header.resCode = 66;
			return;
		}
		if( showLog)
		{
		}
		
		// Without a res key, header.res keeps its earlier value, which is 0 on a fresh model and
		// so counts as success.
		if( dict.Contains("res") == true)
		{
			header.res = GetInteger(dict, "res");
		}
		
		// resCode is the last two digits of res: 10203 gives 3, and the C# remainder keeps the
		// sign, so -10205 gives -5.
		header.resCode = header.res % 100;
		header.servertime = GetLong(dict, "server_time");
		header.microtime  = GetString( dict, "server_microtime");
		header.msg = GetString(dict, "msg");
		header.data_update = GetInteger(dict, "master_update");
        header.iOSVersion = GetInteger(dict, "ios_version");
        header.androidVersion = GetInteger(dict, "android_version");
		
		// Any nonzero res is an error: the server message goes to the dialog manager, and the
		// subclass body is never parsed, so subclass fields stay unset.
		if(IsError(header.res))
		{
			AbstractManager<DialogMessageManager>.GetInstance().SetResErrorMessage(header.msg);
			
			NewGameManager.DebugLog("<color=red>エラー:" + header.msg + "</color>");
			return;
		}
		
		try
		{
			// 参照できる形式に変換する.
			ConvertToModel( dict );			
		}
		catch(Exception)
		{
			// When the subclass parse throws, the header keeps what was read and Code is set to
			// ParseErrorCode.
			Code = ParseErrorCode;
		}
	}

	protected string ReceivedData( IDictionary dict )
	{
		string text = string.Empty;
		// Lists only the keys, one per line, without their values.
		foreach( string key in dict.Keys )
		{
			text += "Key:" + key + "\n";
		}
		return text;
	}
	
	protected bool IsError( int resCode )
	{
		if( resCode == 0)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Lets the request side mark decryption or stale-time failures; resCode is not recomputed.
	/// </summary>
	public void SetHeaderRes( int _res )
	{
		header.res = _res;
	}

	// 通信エラーなどでダミーを作らないと以降の通知がすべて潰れるバグを回避するため.
	public virtual void GenerateDummyModel(){}
	
	public string BaseLog()
	{
		return string.Format("Res:{0}\nServerTime:{1}\nMsg:{2}\nUpdate:{3}\nResCode{4}",
		                     header.res,
		                     Eclair.UnixTime.UnixTimeToDateTime(header.servertime, false),
		                     header.msg,
		                     header.data_update,
		                     header.resCode);
	}

	public override string ToString()
	{
		return BaseLog();
	}

	public static int GetInteger(IDictionary pair, string key)
	{
		// A missing key, a null value or text that int.TryParse rejects all give 0, so a real 0
		// cannot be told apart from absence; GetLong, GetFloat and GetDouble follow the same rule.
		if (pair.Contains(key))
		{
			if (pair[key] == null)
			{
				return 0;
			}
			// Values go through ToString first, so a number 12 and a string "12" both parse, while
			// 12.5 fails integer parsing and gives 0.
			string str = pair[key].ToString();
			int num;
			if (int.TryParse(str, out num))
			{
				return num;
			}
		}
		else
		{
		}
		
		return 0;
	}
	
	public static long GetLong(IDictionary pair, string key)
	{
		if (pair.Contains(key))
		{
			if (pair[key] == null)
			{
				return 0;
			}
			string str = pair[key].ToString();
			long ret;
			if (long.TryParse(str, out ret))
			{
				return ret;
			}
		}
		else
		{
		}
		
		return 0;
	}
	
	public static string GetString(IDictionary pair, string key)
	{
		if (pair.Contains(key))
		{
			if (pair[key] == null)
			{
				return string.Empty;
			}
			
			return pair[key].ToString();
		}
		else
		{
		}
		
		return string.Empty;
	}
	
	public static float GetFloat(IDictionary pair, string key)
	{
		if (pair.Contains(key))
		{
			if (pair[key] == null)
			{
				return 0.0f;
			}
			string str = pair[key].ToString();
			float ret;
			if (float.TryParse(str, out ret))
			{
				return ret;
			}
		}
		else
		{
		}
		
		return 0.0f;
	}
	
	public static double GetDouble(IDictionary pair, string key)
	{
		if (pair.Contains(key))
		{
			if (pair[key] == null)
			{
				return 0.0d;
			}
			string str = pair[key].ToString();
			double ret;
			if (double.TryParse(str, out ret))
			{
				return ret;
			}
		}
		else
		{
		}
		
		return 0.0d;
	}
	
	public static IList GetList(IDictionary pair, string key)
	{
		if(pair.Contains(key))
		{
			// A key that holds something other than a list also gives null.
			return pair[key] as IList;
		}
		
		return null;
	}
	
	public static IDictionary GetDictionary(IDictionary pair, string key)
	{
		if(pair.Contains(key))
		{
			return pair[key] as IDictionary;
		}
		
		return null;
	}
	
	public static DateTime GetDateTime(IDictionary pair, string key)
	{
		if (pair.Contains(key) && pair[key] != null)
		{
			DateTime dt;
			string str = pair[key].ToString();
			// Tries yyyy-MM-dd HH:mm:ss first, then the six-digit fraction format, then a general
			// parse. A missing, null or unparseable value returns DateTime.Now, so callers cannot
			// detect a bad date.
			if (DateTime.TryParseExact(str, DateTimeFormat, null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowTrailingWhite, out dt))
			{
				return dt;
			}
			if (DateTime.TryParseExact(str, DateTimeFormatMill, null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowTrailingWhite, out dt))
			{
				return dt;
			}
			if (DateTime.TryParse(str, out dt))
			{
				return dt;
			}
			return DateTime.Now;
		}
		return DateTime.Now;
	}
}
