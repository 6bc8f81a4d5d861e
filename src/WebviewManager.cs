/*
 * Opens a web view screen for a fixed link or a given URL, and tracks which server-side functions
 * are switched on. Link URLs with a {0} slot get the API host filled in; the contact link first
 * asks the server for a tag and appends it with a hash. The open screen is held in ScreenObj and
 * mController until its close callback calls DeleteScreen and then Finish. GetEnableFunction must
 * finish before GetEnabled can report anything but false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
using System.Security.Cryptography;
using System.Text;
using System;

/// <summary>
/// Webview表示を操作
/// </summary>
public class WebviewManager : AbstractManager<WebviewManager>
{
	/// <summary>
	/// 開いているリンク先
	/// </summary>
	public enum WebLink {
		E_Mark,
		Help,
		Credit,
		Contact,
		MangaOne,
		Rights,
		Agreement,
		FundSettlement,
		FundSettlement1,
		FundSettlement2,
	};

	public enum Functions {
		Review,
		MangaOne,
		E_Mark,
	}

	const string BasicAuth = "";

	/// <summary>
	/// Indexed by Functions, so the order must follow that enum.
	/// </summary>
	string[] enableFunctionNames = new string[] {
		"review",
		"mangaone",
		"Emark",
	};

	/// <summary>
	/// Indexed by the WebLink value passed to CreateWebScreen, so entries must stay in enum order.
	/// </summary>
	string[] url = new string[] {
		string.Concat(new string[] { "http://", "gamegift.jp/game/1446" }),
		string.Concat(new string[] { "http://", "{0}:8881/help.html" }),
		string.Concat(new string[] { "http://", "{0}:8881/credit.html" }),
		string.Concat(new string[] { "http://", "support.example/main.php?id=14201&la=0" }),
		string.Concat(new string[] { "http://", "{0}:8881/mangaone_google.html" }),
		string.Concat(new string[] { "http://", "{0}:8881/rights.html" }),
		string.Concat(new string[] { "http://", "{0}:8881/agreement.html" }),
		string.Concat(new string[] { "http://", "{0}:8881/fundsettlementmethod.html" }),
		string.Concat(new string[] { "http://", "{0}:8881/fundsettlementmethod1.html" }),
		string.Concat(new string[] { "http://", "{0}:8881/fundsettlementmethod2.html" })
	};

	/// <summary>
	/// Null until the function list has been fetched once.
	/// </summary>
	Dictionary<string, bool> mEnablaFunctionDict;

	public bool OpeningWebView {
		get {
			// True from the moment a screen is created until DeleteScreen runs.
			return mController != null;
		}
	}

	public static int NativeScreenHeight { get; set; }

	public string GetOpenUrl(int link) {
		// Out-of-range indices give an empty string rather than throwing.
		if (link >= 0 && link < url.Length) {
			return url[link];
		}
		return string.Empty;
	}


	GameObject		ScreenObj;
	WebviewController mController;
	/// <summary>
	/// Webview表示する
	/// </summary>
	/// <param name="Goto">どこに飛ぶか</param>
	/// <param name="Finish">終了時に呼び出す</param>
	public void CreateWebScreen(int Goto,  Handler Finish) {
		// Goto must be a valid index into url; only the Contact link takes the server tag path.
		string	tmpUrl = url[Goto];
		StartCoroutine(CreateWebScreenCoroutine(tmpUrl, Goto == (int)WebLink.Contact, Finish));		
	}

	public void CreateWebScreen(string url,  Handler Finish) {
		StartCoroutine(CreateWebScreenCoroutine(url, false, Finish));		
	}

	IEnumerator CreateWebScreenCoroutine(string _url, bool contact,  Handler Finish) {
		bool															create = true;
		// Contact path: fetch the inquiry info, retrying as the error dialog decides; giving up
		// clears create so no screen opens.
		if(contact) {
			string														native_tag_name = string.Empty;
			while(true) {
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

				bool													wait = true;
				int														error = 0;
				AbstractManager<APIManager>.GetInstance().EtcGetInquiryInfo(
					new HandlerEtcGetInquiryInfoReceive((r) => {
						if(r != null) {
							native_tag_name = r.NativeTagName;
						}
						wait = false;
					}),
					new HandlerINT((int x)=>{
						error = x;
						wait = false;
					}), new EtcGetInquiryInfoPost()
				);
				while(wait) {
					yield return 0;
				}
				
				if(error != 0) {
					bool												e_loop = true;
					ErrorExecute										retry = ErrorExecute.None;
					AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error,new HandlerError((ErrorExecute x) => {
						retry = x;
						e_loop = false;
					}));
					
					while(e_loop){yield return 0;}
					create = false;
					// BackToTitle ends here without calling Finish.
					if(retry == ErrorExecute.BackToTitle) {
						yield break;
					}else if(retry == ErrorExecute.None) {
						break;
					}
				}else{
					break;
				}			
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

			// A successful reply with an empty tag keeps create true and opens the URL unchanged.
			if(native_tag_name != string.Empty) {
				create = true;
				_url = CreateContactURL(_url,native_tag_name);
			}
		}else if(_url.Contains("{0}")){
			// Strips the scheme from the API host and drops its final character, so "abc/" becomes
			// "abc", then puts the result in place of {0}.
			string sever = AbstractManager<WWWManager>.GetInstance().APIHostURL();
			if(sever.Contains("https")){
				sever = sever.Replace("https://",string.Empty);
			}else{
				sever = sever.Replace("http://",string.Empty);
			}
			sever = sever.Remove( sever.Length - 1 );
			_url = string.Format(_url,sever);
		}

		if(create) {
			ScreenObj = AbstractManager<ScreenFactory>.GetInstance().CreateWebViewScreen();
			mController = ScreenObj.GetComponent<WebviewController>();
			// The close callback removes the screen before Finish, so OpeningWebView is already
			// false when Finish runs.
			mController.StartupScreen(_url,new Handler(() => {
					DeleteScreen();
					Finish();
					}));
		}else{
			// Finish still runs when no screen is opened.
			Finish();
		}
	}

	public void DeleteScreen() {
		if(mController != null) {
			mController = null;
		}
		if(ScreenObj != null) {
			GameObject.Destroy(ScreenObj);
			ScreenObj = null;
		}
	}

	/// <summary>
	/// コンタクト用URLを作る。
	/// </summary>
	/// <param name="_url"></param>
	/// <param name="tag"></param>
	/// <returns></returns>
	private string CreateContactURL(string _url,string tag) {
		string url = _url;
		// 端末固有のidを取得...
		// tagname => ネイティブタグネーム
		byte[] pwbin = System.Text.Encoding.UTF8.GetBytes("CONTACT_SALT_PLACEHOLDER"+tag );
		MD5 md5 = MD5.Create();
		byte[] output = md5.ComputeHash(pwbin);
		StringBuilder sb = new StringBuilder();
		foreach(var c in output){
			sb.Append(c.ToString("x2"));
		}
		md5.Clear();
		// Tag and key are appended as extra query parameters joined with &.
		url = _url + "&tagname="+tag +"&k="+sb.ToString();
		return url;
	}
	public void RemoveCookie() {
		// Calls a static Java method through the Android bridge, so this works only where that
		// Java class is present.
		using (var unityUtil = new AndroidJavaObject("jp.intense.unityutil.CookieManagerWrapper")) {
			unityUtil.CallStatic("removeAllCookies");
		}
	}

	public void GetEnableFunction(Handler Finish) {
		StartCoroutine(GetEnableFunctionListCoroutine(Finish));	
	}
	
	IEnumerator GetEnableFunctionListCoroutine(Handler Finish) {	
		bool								wait = true;
		int									ErrorCode = 0;
		EtcGetEnableFunctionListPost		post = new EtcGetEnableFunctionListPost();	
		EtcGetEnableFunctionListReceived	received = null;	

		// Unlike the contact request, the first attempt shows no connection message; one is shown
		// only before a retry.
		while(true) {
			wait = true;
			ErrorCode = 0;
			AbstractManager<APIManager>.GetInstance().EtcGetEnableFunctionList(
				new HandlerEtcGetEnableFunctionListReceive((r) => {
					received = r;
					wait = false;
				}),
				new HandlerINT((int x)=>{
					ErrorCode = x;
					wait = false;
				}),
				post
			);
			while(wait) {
				yield return 0;
			}
			
			if(ErrorCode != 0) {
				bool							errorWait = true;
				ErrorExecute					retry = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(ErrorCode,new HandlerError((ErrorExecute x) => {
					retry = x;
					errorWait = false;
				}));
				
				while(errorWait){yield return 0;}
				if(retry == ErrorExecute.BackToTitle) {
					yield break;
				}else if(retry == ErrorExecute.None) {
					break;
				}
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}else{
				break;
			}			
		}

		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		mEnablaFunctionDict = new Dictionary<string, bool>();
		if(received != null && received.EnableFunctionMasters != null) {
			for(var i = 0;i < received.EnableFunctionMasters.Length;++i){
				CEnableFunctionMasters	master = received.EnableFunctionMasters[i];
				// Each returned name maps to true; Dictionary.Add throws if the server sends a
				// name twice.
				mEnablaFunctionDict.Add(master.Name, true);
			}
		}
		// With no names returned, or after giving up, every known function is recorded as
		// disabled.
		if (mEnablaFunctionDict.Count == 0) {
			for (var i = 0; i< enableFunctionNames.Length; ++i) {
				mEnablaFunctionDict.Add(enableFunctionNames[i], false);
			}
		}

		Finish();
	}

	public bool GetEnabled(Functions kind) {
		// False before the list is fetched and for names the server did not send.
		if (mEnablaFunctionDict != null && mEnablaFunctionDict.ContainsKey(enableFunctionNames[(int)kind])) {
			return mEnablaFunctionDict[enableFunctionNames[(int)kind]];
		}
		return false;
	}
}
