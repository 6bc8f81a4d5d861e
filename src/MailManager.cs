/*
 * Caches the user's mail list keyed by mail number and runs the server calls that fetch, delete,
 * open and claim presents from mails. Each public action starts a coroutine that shows a
 * connection message, calls APIManager with success and error callbacks, and yields once per frame
 * until a callback clears a local flag. Server errors go through DialogMessageManager.ErrorCheck,
 * whose answer decides whether to retry, stop, or leave for the title. Fetch and delete replace
 * the whole cache, while open and present merge the returned mails into it. Awake must run before
 * any of these, since it creates the dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MailManager : AbstractManager<MailManager>
{
	/// <summary>
	/// Keyed by CMergeUserMails.Number; each value is the latest copy received from the server.
	/// </summary>
	private Dictionary<int, CMergeUserMails> mUserMailDict;
	/// <summary>
	/// Items returned by the last successful OpenMail; null until then, and kept until the next
	/// successful open.
	/// </summary>
	private CItemList[] mReceivedItemList;
	/// <summary>
	/// Set by OpenMail before its request is sent, so it changes even if that request later fails;
	/// zero after Awake.
	/// </summary>
	private int mSelectNumber;
	/// <summary>
	/// True after GetPresent when the server returned an item list, false when it returned no item
	/// list or no response.
	/// </summary>
	public bool PresentGetRewardFlg { get; private set; }

	public MailManager()
		: base()
	{

	}

	public int SelectedMailNumber
	{
		get
		{
			return mSelectNumber;
		}
	}

	// 初期化
	public void Awake()
	{
		mSelectNumber = 0;
		mUserMailDict = new Dictionary<int, CMergeUserMails>();
		PresentGetRewardFlg = false;
	}

	/// <summary>
	/// メールを初期化
	/// </summary>
	public void InitializeMails(CMergeUserMails[] mails)
	{
		// A null array leaves the current cache as it is. The cache is cleared first, so each
		// number may appear only once in the array; a duplicate makes Dictionary.Add throw.
		if(mails != null)
		{
			mUserMailDict.Clear();
			foreach(CMergeUserMails mail in mails)
			{
				mUserMailDict.Add(mail.Number, mail);
			}
		}
	}

	/// <summary>
	/// Merges by number: existing entries are overwritten, new ones are added, and cached mails
	/// missing from the array stay. For example, cache {1,2} plus array {2,3} gives {1,2,3} with
	/// mail 2 replaced.
	/// </summary>
	public void UpdateMails(CMergeUserMails[] mails)
	{
		if(mails != null)
		{
			foreach(CMergeUserMails mail in mails)
			{
				if(mUserMailDict.ContainsKey(mail.Number))
				{
					mUserMailDict[mail.Number] = mail;
				}
				else
				{
					mUserMailDict.Add(mail.Number, mail);
				}
			}
		}
	}

	public CItemList[] GetReceivedItemList()
	{
		return mReceivedItemList;
	}


	/// <summary>
	/// メールリストを取得
	/// </summary>
	public CMergeUserMails[] GetMailList()
	{
		// The order follows the dictionary's enumeration, not the mail number.
		return mUserMailDict.Values.ToArray();
	}

	//未読メッセージ数を取得
	public int MailNoReceiveCount()
	{
		CMergeUserMails[] maillist = mUserMailDict.Values.ToArray();
		int counter = 0;
		for(int i=0; i<maillist.Length; i++)
		{
			// A ReceiptFlag of 0 counts as unreceived and any other value is skipped, so flags
			// 0,1,0 give 2.
			if(maillist[i].ReceiptFlag == 0)
			{
				counter++;
			}
		}
		return counter;
	}

	/// <summary>
	/// 選択されているメールを取得
	/// </summary>
	public CMergeUserMails GetSelectedMail()
	{
		// Returns null when the number chosen by OpenMail is no longer cached, for instance after
		// a fetch or delete dropped it.
		if(mUserMailDict.ContainsKey(mSelectNumber))
		{
			return mUserMailDict[mSelectNumber];
		}
		return null;
	}

	// メールをサーバから取得
	public void GetMailsFromServer(bool ViewRefresh, Handler Finish)
	{
		StartCoroutine(GetMailsCoroutine(ViewRefresh, Finish));
	}
	private IEnumerator GetMailsCoroutine(bool ViewRefresh, Handler Finish)
	{
		bool loop = true;
		MailGetListPost post = new MailGetListPost();
		MailGetListReceived received = null;

		var dmm = AbstractManager<DialogMessageManager>.GetInstance();
		dmm.Message_Connection();

		// Repeats the request until it succeeds or the answer to the error dialog ends the loop.
		while(true)
		{
			loop = true;
			int error = 0;
			var apim = AbstractManager<APIManager>.GetInstance();
			apim.MailGetList(
				(MailGetListReceived r)=>
				{
					received = r;
					loop = false;
				},
				(int e)=>
				{
					error = e;
					loop = false;
				},
				post
				);
			// The API reports back through a callback, so this waits one frame at a time until
			// either callback clears the flag.
			while(loop)
			{
				yield return 0;
			}

			if(error != 0)
			{
				// Closes the connection message before ErrorCheck shows its dialog; it is reopened
				// below only when the request is retried.
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				bool e_loop = true;
				ErrorExecute retry = ErrorExecute.None;
				dmm.ErrorCheck(
					error,
					(ErrorExecute x)=>
					{
						retry = x;
						e_loop = false;
					}
					);
				while(e_loop)
				{
					yield return 0;
				}
				// BackToTitle ends the coroutine without calling Finish. No leaves the loop with
				// received still null, so the cache is kept and Finish runs. Any other answer
				// sends the request again.
				if(retry == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if(retry == ErrorExecute.No)
				{
					break;
				}
				dmm.Message_Connection();
			}
			else
			{
				break;
			}
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		// Only a successful response replaces the cache, and InitializeMails drops any mail
		// missing from that response.
		if(received != null)
		{
			InitializeMails(received.MergeUserMails);

			// When ViewRefresh is set, Finish waits until the home screen has been redrawn.
			if(ViewRefresh)
			{
				loop = true;
				AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain
					(
						false,
						true,
						()=>
						{
							loop = false;
						},
						true
					);
				while(loop)
				{
					yield return 0;
				}
			}
		}
		Finish();
	}

	/// <summary>
	/// メールを削除
	/// </summary>
	public void DeleteMail(int num, Handler Finish)
	{
		StartCoroutine(DeleteMailCoroutine(num, Finish));
	}
	private IEnumerator DeleteMailCoroutine(int num, Handler Finish)
	{
		bool loop = true;
		int error = 0;
		MailDeletePost post = new MailDeletePost();
		MailDeleteReceived received = null;

		var dmm = AbstractManager<DialogMessageManager>.GetInstance();
		dmm.Message_Connection();

		while(true)
		{
			loop = true;
			error = 0;

			post.SetUserMailsNumber(num);
			var apim = AbstractManager<APIManager>.GetInstance();
			apim.MailDelete(
				(MailDeleteReceived r)=>
				{
					received = r;
					loop = false;
				},
				(int e)=>
				{
					error = e;
					loop = false;
				},
				post
				);
			while(loop)
			{
				yield return 0;
			}

			// A null response is also handled as an error here, even when the error code is 0, and
			// goes to ErrorCheck.
			if((received == null) || (error != 0))
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				bool e_loop = true;
				ErrorExecute retry = ErrorExecute.None;
				dmm.ErrorCheck(
					error,
					(ErrorExecute x)=>
					{
						retry = x;
						e_loop = false;
					}
					);
				while(e_loop)
				{
					yield return 0;
				}
				if(retry == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if(retry == ErrorExecute.No)
				{
					break;
				}
				dmm.Message_Connection();
			}
			else
			{
				break;
			}
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		if(received != null)
		{
			// The response holds the remaining mails, which replace the whole cache before the
			// home screen is redrawn.
			InitializeMails(received.MergeUserMails);

			loop = true;
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain
				(
					false,
					true,
					()=>
					{
						loop = false;
					},
					true
				);
			while(loop)
			{
				yield return 0;
			}
		}
		Finish();
	}

	/// <summary>
	/// メールを開封
	/// </summary>
	public void OpenMail(int num, Handler Finish)
	{
		StartCoroutine(OpenMailCoroutine(num, Finish));
	}
	private IEnumerator OpenMailCoroutine(int num, Handler Finish)
	{
		bool loop = true;
		int error = 0;
		MailOpenPost post = new MailOpenPost();
		MailOpenReceived received = null;

		var dmm = AbstractManager<DialogMessageManager>.GetInstance();
		dmm.Message_Connection();

		while(true)
		{
			loop = true;
			error = 0;

			// Set on every attempt, before any response arrives, so GetSelectedMail follows this
			// number from now on.
			mSelectNumber = num;
			post.SetUserMailsNumber(num);
			var apim = AbstractManager<APIManager>.GetInstance();
			apim.MailOpen(
				(MailOpenReceived r)=>
				{
					received = r;
					loop = false;
				},
				(int e)=>
				{
					error = e;
					loop = false;
				},
				post
				);
			while(loop)
			{
				yield return 0;
			}

			if(error != 0)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				bool e_loop = true;
				ErrorExecute retry = ErrorExecute.None;
				dmm.ErrorCheck(
					error,
					(ErrorExecute x)=>
					{
						retry = x;
						e_loop = false;
					}
					);
				while(e_loop)
				{
					yield return 0;
				}
				if(retry == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if(retry == ErrorExecute.No)
				{
					break;
				}
				dmm.Message_Connection();
			}
			else
			{
				break;
			}
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		if(received != null)
		{
			// Merges instead of replacing, so the other cached mails stay and the opened mail's
			// entry is refreshed from the response.
			UpdateMails(received.MergeUserMails);
			mReceivedItemList = received.ItemList;
		}
		Finish();
	}

	/// <summary>
	/// プレゼントを受け取る
	/// </summary>
	public void GetPresent(int num, Handler Finish)
	{
		StartCoroutine(GetPresentCoroutine(num, Finish));
	}
	private IEnumerator GetPresentCoroutine(int num, Handler Finish)
	{
		ErrorExecute trying = ErrorExecute.None;
		bool loop = true;
		int error = 0;
		MailGetPresentPost post = new MailGetPresentPost();
		MailGetPresentReceived received = null;

		var dmm = AbstractManager<DialogMessageManager>.GetInstance();
		dmm.Message_Connection();

		while(true)
		{
			loop = true;
			error = 0;

			post.SetUserMailsNumber(num);
			var apim = AbstractManager<APIManager>.GetInstance();
			apim.MailGetPresent(
				(MailGetPresentReceived r)=>
				{
					received = r;
					loop = false;
				},
				(int e)=>
				{
					error = e;
					loop = false;
				},
				post
				);
			while(loop)
			{
				yield return 0;
			}

			if(error != 0)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				bool e_loop = true;
				dmm.ErrorCheck(
					error,
					(ErrorExecute x)=>
					{
						e_loop = false;
						trying = x;
					}
					);
				while(e_loop)
				{
					yield return 0;
				}
				if(trying == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if(trying == ErrorExecute.No)
				{
					break;
				}
				dmm.Message_Connection();
			}
			else
			{
				break;
			}
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		
		if(received != null)
		{
			// A response without an item list still leads to a screen redraw, but the cache, stone
			// and status stay as they were and the reward flag is cleared.
			if(received.ItemList != null)
			{
				UpdateMails(received.MergeUserMails);
				AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone(received.UserStone);
				AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(received.UserStatus);

				PresentGetRewardFlg = true;

				loop = true;
				AbstractManager<SoundManager>.GetInstance().PlaySound(5, 0);
				// Number 0 selects the message for claiming all presents, and any other number the
				// single-present message. The coroutine waits until this message's callback closes
				// the window.
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage(
					(num == 0) ? "present_receive_all" : "present_receive",
					0,
					(int x)=>
					{
						loop = false;
						AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
					});
				while(loop)
				{
					yield return 0;
				}
			}
			else
			{
				PresentGetRewardFlg = false;
			}

			// Redraws the home screen for every non-null response, whether or not items were
			// granted.
			loop = true;
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain
				(
					false,
					true,
					()=>
					{
						loop = false;
					},
					true
				);
			while(loop)
			{
				yield return 0;
			}
		}
		else
		{
			PresentGetRewardFlg = false;
		}
		Finish();
	}
}
