/*
 * Base class for API requests. The constructor fills a string-keyed post dictionary with the
 * platform, the app version and, for authenticated calls, the user id and key that Initialize
 * stored. Response decodes the returned body into the paired received model, using a custom
 * converter, NetworkEncryptor decryption or plain text. It then rejects stale server microtimes
 * and notifies OnReceivedResponseEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public abstract class WWWPostBaseModel : IWWWOperator
{
	protected const int PlatformType = 2;
	
	protected static int data_version;
	
	private WWWReceivedBaseModel receive;
	
	private Dictionary<string,string> postData;
	
	public delegate void ResponseHandler(HttpTransaction tr,WWWReceivedBaseModel received);
	
	public delegate string        ConvertDelegate(byte[] data);	
	public delegate byte[]        GenerateDelegate();

	//　アドレス情報.
	public abstract string ApiName { get; }
	public string RequestURL { get { return ApiName; } }
	
	public WWWPostBaseModel(WWWReceivedBaseModel _receive,bool addParam = true,bool fullParam = true,bool isAuthenticated = true,bool isNetworkEncrypt = true)
	{
		receive  = _receive;
		postData = new Dictionary<string, string>();
		
		PostFunctionType = WWWManager.ePostFunctionType.Default;
		IsEncrypt        = isNetworkEncrypt;
		
		// With addParam false nothing is preset; the authentication fields need both fullParam and
		// isAuthenticated to be true.
		if(addParam)
		{
			// postdataに入れる
			if(fullParam && isAuthenticated)
			{
				AddParam("user_masters_id", user_id);
				AddParam("auth_key",        key);
			}
			
			AddParam("platform_type", PlatformType);
			AddParam("app_ver", AbstractManager<NewGameManager>.GetInstance().Version);
		}
	}
	
	/// <summary>
	/// Shared by every request; Initialize must run before authenticated models are built, or they
	/// send -1 as user_masters_id.
	/// </summary>
	protected static int user_id = -1;
	
	protected static string key = string.Empty;
	
	public static int GetPlatformType()
	{
		return PlatformType;
	}
	
	public static int GetUserId()
	{
		return user_id;
	}

	// IWWWModel.
	public WWWReceivedBaseModel Receive
	{
		get{ return receive;}
	}
	
	public Dictionary<string,string> PostData
	{
		get { return postData; }
	}
	
	public Action<HttpTransaction,WWWReceivedBaseModel> OnReceivedResponseEvent { get; set; }
	
	public WWWManager.ePostFunctionType PostFunctionType{ get; set; }

	public ConvertDelegate ConvertCallback { get; set; }
	public GenerateDelegate GenerateCallback { get; set; }
	public bool IsEncrypt { get; protected set; }

	public static void Initialize(int userID, string userKey)
	{
		user_id = userID;
		key = userKey.Clone() as string;
	}

	protected void AddParam(string key,string value)
	{
		// A repeated key overwrites the earlier value, so subclasses can replace preset
		// parameters.
		if(postData.ContainsKey(key) == true)
		{
			postData[key] = value;
		}
		else
		{
			postData.Add(key,value);
		}
	}
	
	protected void AddParam(string key,bool value)
	{
		// Booleans are sent as 1 or 0.
		int v = (value == true) ? 1 : 0;
		
		AddParam(key ,v);
	}

	public void AddParam(string key,int value)
	{
		if(postData.ContainsKey(key) == true)
		{
			postData[key] = value.ToString();
		}
		else
		{
			postData.Add(key,value.ToString());
		}
	}

	public virtual void Response(HttpTransaction transaction ,WWW www)
	{
		// 成功した場合のみ成功データの処理.
		if(transaction.State == eHttpState.Success && receive != null )
		{
			// Only the decryption and plain-text paths set this, so the microtime check below
			// never runs on ConvertCallback output.
			bool isJson = false;
			if(ConvertCallback != null)
			{
				string txt = ConvertCallback(www.bytes);
				receive.ConvertToModel(txt);
			}
			else if(IsEncrypt)
			{				
				byte[] data = www.bytes;
				// On failure, the transaction becomes Failed and the header res becomes 10002
				// before listeners are notified.
				bool success = NetworkEncryptor.Decrypt(ref data);
				if (success)
				{
					string txt = System.Text.Encoding.UTF8.GetString(data);
					receive.ConvertToModel(txt);
					isJson = true;
				}
				else
				{
					//Decriptエラー
					transaction.State = eHttpState.Failed;
					transaction.Reason = "Decrypt error.";
					transaction.RetCode = "Decrypt error.";
					receive.SetHeaderRes(10002);
				}
				
			}
			else
			{
				receive.ConvertToModel(www.text);
				isJson = true;
			}	

			// When APIManager reports the microtime as not new, the transaction becomes TimeIsOld
			// and the header res becomes 10003.
			if(isJson)
			{
				//microtimeの確認
				if(AbstractManager<APIManager>.GetInstance().IsReceivedNewMicrotime(receive.Header.microtime) == false)
				{
					//古かったらエラーで処理する
					transaction.State = eHttpState.TimeIsOld;
					transaction.Reason = "Received microtime is old.";
					transaction.RetCode = "Received microtime is old.";
					
					//res もエラー状態にする.
					receive.SetHeaderRes(10003);
				}
			}
		}

		// Runs for every state, including failures, and passes the received model even when
		// nothing was parsed into it.
		if(OnReceivedResponseEvent != null)
		{
			// 送信側へ送信完了通知.
			OnReceivedResponseEvent(transaction,receive);
		}

		switch( transaction.State )
		{
			// 成功.
		case eHttpState.Success:
			break;

			// 送信送信に失敗.
		case eHttpState.Failed:
			break;

			// タイムアウト.
		case eHttpState.TimeOut:
			break;

			// キャンセル.
		case eHttpState.Cancel:
			break;
		}
	}

	public virtual void Progress(float p)
	{
	}
}
