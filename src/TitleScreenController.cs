/*
 * Runs the title screen: TitleScreenCreate builds the title UI model through TitleFactory, wires
 * its buttons, fills the friend-code and version texts and then calls Finish. UpdateFlg is the
 * shared input gate: it stays closed while the logo plays and LogoAnimationEnd opens it. Each menu
 * handler closes the gate while its dialog coroutine runs and reopens it through that coroutine's
 * Finish callback, so only one flow is active at a time. Name entry starts when NewGameManager
 * raises NameInputEvent and repeats until the name is non-empty and passes the NG check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitleScreenController : MonoBehaviour
{
	/// <summary>
	/// Only one title state exists; TitleScreenCreate sets NowType to it.
	/// </summary>
	public enum TitleType
	{
		TitleMain
	}

	public TitleScreenController.TitleType NowType { get; private set; }

	/// <summary>
	/// Lets outside code open or close the input gate that the gated button handlers and the Escape
	/// check read.
	/// </summary>
	public void SetUpdateFlg(bool b)
	{
		this.UpdateFlg = b;
	}

	/// <summary>
	/// ID returned by PlaySound for the title BGM; reads -1 from TitleScreenCreate until
	/// LogoAnimationEnd starts the music.
	/// </summary>
	public int BGMSoundID
	{
		get
		{
			return this.bgmSoundID;
		}
	}

	public Camera ViewCamera { get; private set; }

	/// <summary>
	/// Resets the BGM ID and closes the gate before the asynchronous build starts, so no gated
	/// button acts until the logo finishes; Finish runs later from the coroutine, not on return.
	/// </summary>
	public void TitleScreenCreate(Handler Finish)
	{
		this.bgmSoundID = -1;
		this.UpdateFlg = false;
		this.NowType = TitleScreenController.TitleType.TitleMain;
		// StartNameInput receives NewGameManager's name-input requests until DestroyEvent removes
		// this subscription.
		AbstractManager<NewGameManager>.GetInstance().NameInputEvent += new HandlerHandler(this.StartNameInput);
		base.StartCoroutine(this.TitleScreenCreateCoroutine(Finish));
	}

	private IEnumerator TitleScreenCreateCoroutine(Handler Finish)
	{
		bool loop = true;
		// CreateModel reports through a callback; the loop below polls the captured flag once per
		// frame until the model object arrives.
		AbstractManager<TitleFactory>.GetInstance().CreateModel(TitleFactory.ModelType.Title, delegate (GameObject obj)
		{
			this.TitleUIScreen = obj;
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		this.TitleUIScreen.transform.parent = this.Anchor.transform;
		this.UIModel = this.TitleUIScreen.GetComponent<TitleUIModel>();
		// The model's camera is copied onto the buttons' viewCamera so the tk2d buttons use the
		// title UI camera.
		this.ViewCamera = this.UIModel.ViewCamera;
		this.UIModel.PushButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.StartButtonDown);
		this.UIModel.PushButton.viewCamera = this.ViewCamera;
		this.UIModel.SaveBreakButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.SaveBreakButtonDown);
		this.UIModel.CacheClearButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.CacheClearButtonDown);
		this.UIModel.SaveBreakButton.viewCamera = this.ViewCamera;
		this.UIModel.PurchaseClearButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.PurchaseClearButtonDown);
		this.UIModel.PurchaseClearButton.viewCamera = this.ViewCamera;
		this.UIModel.CacheClearButton.viewCamera = this.ViewCamera;
		this.UIModel.NameInputOkButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.NameInputOKButton);
		this.UIModel.NameInputOkButton.viewCamera = this.ViewCamera;
		this.UIModel.NameInputButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.NameInputButton);
		this.UIModel.NameInputButton.viewCamera = this.ViewCamera;
		this.UIModel.NameInputRoot.SetActive(false);
		this.UIModel.InheritingButton.viewCamera = this.ViewCamera;		
		this.UIModel.InheritingButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.DataInheritingEvent);
		this.UIModel.FPSButton.viewCamera = this.ViewCamera;
		this.UIModel.FPSButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.FPSChange);
		this.UIModel.EffectEnableButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.EffectEbable);
		this.UIModel.FPSButton.viewCamera = this.ViewCamera;
		this.SetFPSText();
		this.UIModel.RepairButton.viewCamera = this.ViewCamera;
		this.UIModel.RepairButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.DataRepair);
		// The logo animation's end opens the gate and starts the BGM through LogoAnimationEnd.
		this.UIModel.DALTALORLogoTrigger.AnimationFinish += new Handler(this.LogoAnimationEnd);
		// These controls are hidden but keep their handlers, which DestroyEvent still removes.
		this.UIModel.GoogleIconButton.SetActive(false);
		this.UIModel.DALTALORButton.gameObject.SetActive(false);
		this.UIModel.SaveBreakButton.gameObject.SetActive(false);
		this.UIModel.PurchaseClearButton.gameObject.SetActive(false);
		this.UIModel.FPSButton.gameObject.SetActive(false);
		this.UIModel.EffectEnableButton.gameObject.SetActive(false);
		this.UIModel.CacheClearButton.gameObject.SetActive(false);
		// The data-transfer button stays visible only when neither a save file nor a provisional
		// UUID exists; DataInheritingCoroutine stores that provisional UUID, so after it succeeds
		// the button is hidden on the next build.
		if (AbstractManager<SaveFileManager>.GetInstance().SaveFileExists() || AbstractManager<SaveFileManager>.GetInstance().SaveFileProvUUIDExists())
		{
			this.UIModel.InheritingButton.gameObject.SetActive(false);
		}
		// Save type, friend code and option settings are loaded before GetFriendCode reads the
		// friend code below.
		AbstractManager<SaveFileManager>.GetInstance().SaveFileTypeLoad();
		AbstractManager<SaveFileManager>.GetInstance().SaveFileFriendCodeLoad();
		AbstractManager<SaveFileManager>.GetInstance().LoadOptionSettingsSaveFile();
		// A null friend code blanks every ID text and hides MyUserIdObject; otherwise each text
		// shows the code.
		string friend = AbstractManager<SaveFileManager>.GetInstance().GetFriendCode();
		int i;
		for (i = 0; i < this.UIModel.MyUserIdTexts.Length; i++)
		{
			if (friend != null)
			{
				this.UIModel.MyUserIdTexts[i].text = friend;
			}
			else
			{
				this.UIModel.MyUserIdTexts[i].text = string.Empty;
			}
		}
		this.UIModel.MyUserIdObject.SetActive(friend != null);
		string ver = AbstractManager<NewGameManager>.GetInstance().Version;
		for (i = 0; i < this.UIModel.AppliVersionTexts.Length; i++)
		{
			this.UIModel.AppliVersionTexts[i].text = ver;
		}
		// Signals the caller only after all buttons are wired and texts filled.
		Finish.Invoke();
		yield break;
	}

	public void SetUpdateFlg()
	{
		this.UpdateFlg = true;
	}

	public void TitleStart()
	{
	}

	/// <summary>
	/// Clears NewGameManager's UUID whenever this component wakes; in this class only
	/// DataInheritingCoroutine sets it again.
	/// </summary>
	private void Awake()
	{
		AbstractManager<NewGameManager>.GetInstance().UUID = null;
	}

	private void Update()
	{
		// LogoStart makes the logo trigger and PerformanceOpen fire once, on the first Update.
		if (!this.LogoStart)
		{
			this.LogoStart = true;
			this.UIModel.DALTALORLogoRoot.GetComponent<Animator>().SetTrigger(this.UIModel.LogoAnimationStartTrigger);
			AbstractManager<ScreenManager>.GetInstance().PerformanceOpen();
		}
		// While the gate is closed after the logo started, a primary mouse-button press sets the
		// cut trigger to skip the logo; the gate is also closed during menu dialogs, so presses
		// then set it too.
		if (!this.UpdateFlg && this.LogoStart && Input.GetMouseButtonDown(0))
		{
			this.UIModel.DALTALORLogoRoot.GetComponent<Animator>().SetTrigger(this.UIModel.TitleCutTriggerName);
		}
		// Escape, which Unity also reports for the Android back key, opens the quit dialog with
		// the gate closed; confirming quits the application and cancelling reopens the gate.
		if (this.UpdateFlg && Input.GetKeyDown(KeyCode.Escape))
		{
			this.UpdateFlg = false;
			AbstractManager<SoundManager>.GetInstance().PlaySound(4, 0);
			AbstractManager<DialogMessageManager>.GetInstance().Message_ApplicationQuit(delegate
			{
				Application.Quit();
			}, delegate
			{
				this.UpdateFlg = true;
			});
		}
	}

	private void SetFPSText()
	{
		// Each FPS text gets the target rate, e.g. 60 gives "Now:60FPS" and Unity's default of -1
		// gives "Now:-1FPS".
		int targetFrameRate = Application.targetFrameRate;
		for (int i = 0; i < this.UIModel.FPSTexts.Length; i++)
		{
			this.UIModel.FPSTexts[i].text = "Now:" + Convert.ToString(targetFrameRate) + "FPS";
		}
	}

	private void SetEffectText()
	{
		// Picks EffectOn or EffectOff from the saved flag and writes it to every effect text.
		bool effectEnable = AbstractManager<SaveFileManager>.GetInstance().EffectEnable;
		string text = "EffectOn";
		if (!effectEnable)
		{
			text = "EffectOff";
		}
		for (int i = 0; i < this.UIModel.EffectEnableTexts.Length; i++)
		{
			this.UIModel.EffectEnableTexts[i].text = text;
		}
	}

	private void StartButtonDown(tk2dButton button)
	{
		// Acts only while the gate is open; nothing here reopens the gate after StartGame, which
		// keeps a second press from starting the game twice.
		if (this.UpdateFlg)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound(501, 0);
			this.UpdateFlg = false;
			this.StartGame();
		}
	}

	/// <summary>
	/// Handler for NewGameManager's NameInputEvent; Finish is called once a valid name has been
	/// stored through SetUserName.
	/// </summary>
	public void StartNameInput(Handler Finish)
	{
		base.StartCoroutine(this.NameInputCoroutine(Finish));
	}

	private IEnumerator NameInputCoroutine(Handler Finish)
	{
		// Resets entry state and shows the panel with an empty name before polling.
		this.NameInputLoop = true;
		this.InputOpen = false;
		this.Name = string.Empty;
		this.SetNameText(this.Name);
		this.UIModel.NameInputRoot.SetActive(true);
		// Each pass waits for OK and then validates; a rejected name shows a message and sends
		// control back to waiting, and only an accepted name breaks out.
		for (; ; )
		{
			while (this.NameInputLoop)
			{
				// NameInputButton sets InputOpen; the keyboard is opened from here so the
				// coroutine can wait for it and copy its text back.
				if (this.InputOpen)
				{
					bool loop = true;
					// Hands the current name to KeyboardManager before input starts; the coroutine
					// then waits for the keyboard's completion callback.
					AbstractManager<KeyboardManager>.GetInstance().SetInvokeParam(this.Name, 10, true);
					AbstractManager<KeyboardManager>.GetInstance().StartInput(delegate ()
					{
						loop = false;
					});
					while (loop)
					{
						yield return null;
					}
					this.Name = AbstractManager<KeyboardManager>.GetInstance().InputFieldText;
					this.SetNameText(this.Name);
					this.InputOpen = false;
				}
				yield return 0;
			}
			// An empty name, e.g. OK pressed without typing, shows the name_null message and
			// reopens entry after the window closes.
			if (this.Name.Length <= 0)
			{
				bool wait = true;
				SystemMessage message = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("name_null", SystemMessageManager.TYPE.SYSTEM);
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(message.WindowSize, message.Text, (SimpleWindowManager.ButtonType)message.ButtonType, delegate (int a)
				{
					wait = false;
				});
				while (wait)
				{
					yield return 0;
				}
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				this.NameInputLoop = true;
			}
			else if (AbstractManager<KeyboardManager>.GetInstance().NGUserNameCheked(this.Name))
			{
				// Reached when NGUserNameCheked returns true for the name: the name_NG message is
				// shown and entry resumes the same way.
				bool wait2 = true;
				SystemMessage message2 = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("name_NG", SystemMessageManager.TYPE.SYSTEM);
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(message2.WindowSize, message2.Text, (SimpleWindowManager.ButtonType)message2.ButtonType, delegate (int a)
				{
					wait2 = false;
				});
				while (wait2)
				{
					yield return 0;
				}
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				this.NameInputLoop = true;
			}
			else
			{
				break;
			}
		}
		// Only a non-empty name that passed the check gets here; the panel hides before the name
		// goes to NewGameManager and Finish runs.
		this.UIModel.NameInputRoot.SetActive(false);
		AbstractManager<NewGameManager>.GetInstance().SetUserName(this.Name);
		Finish();
		yield break;
	}

	/// <summary>
	/// Ends the inner wait in NameInputCoroutine; nothing else reads NameInputLoop, so a press
	/// outside that coroutine has no effect.
	/// </summary>
	private void NameInputOKButton(tk2dButton button)
	{
		this.NameInputLoop = false;
	}

	/// <summary>
	/// Requests the keyboard; NameInputCoroutine sees the flag on its next frame and clears it
	/// after input.
	/// </summary>
	private void NameInputButton(tk2dButton button)
	{
		this.InputOpen = true;
	}

	private void SetNameText(string name)
	{
		for (int i = 0; i < this.UIModel.NameText.Length; i++)
		{
			this.UIModel.NameText[i].text = name;
		}
	}

	/// <summary>
	/// Menu handlers share one pattern: act only while the gate is open, close it, and reopen it
	/// from the coroutine's Finish callback.
	/// </summary>
	private void CacheClearButtonDown(tk2dButton button)
	{
		if (this.UpdateFlg)
		{
			this.UpdateFlg = false;
			base.StartCoroutine(this.CacheClearCoroutine(delegate
			{
				this.UpdateFlg = true;
			}));
		}
	}

	private IEnumerator CacheClearCoroutine(Handler Finish)
	{
		bool loop = false;
		loop = true;
		bool Answer = false;
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "キャッシュを削除しますか？", SimpleWindowManager.ButtonType.No_Yes, delegate (int a)
		{
			// Button value 1 counts as confirmation; any other value leaves Answer false and only
			// closes the window.
			if (a == 1)
			{
				Answer = true;
			}
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		if (Answer)
		{
			// Clears Unity's cached asset-bundle content before the completion notice.
			UnityEngine.Caching.CleanCache();
			loop = true;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "キャッシュを削除しました", SimpleWindowManager.ButtonType.OK_Only, delegate (int a)
			{
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		else
		{
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		// Finish runs on every path, reopening the gate closed by CacheClearButtonDown.
		Finish();
		yield break;
	}

	private void SaveBreakButtonDown(tk2dButton button)
	{
		if (this.UpdateFlg)
		{
			this.UpdateFlg = false;
			base.StartCoroutine(this.SaveBreakCoroutine(delegate
			{
				this.UpdateFlg = true;
			}));
		}
	}

	private IEnumerator SaveBreakCoroutine(Handler Finish)
	{
		bool loop = false;
		// Without a save file only a notice is shown; with one the user confirms, the delete
		// completes through its callback, and a completion notice follows.
		if (AbstractManager<SaveFileManager>.GetInstance().SaveFileExists())
		{
			loop = true;
			bool Answer = false;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "セーブファイルを削除しますか？", SimpleWindowManager.ButtonType.Yes_No, delegate (int a)
			{
				if (a == 1)
				{
					Answer = true;
				}
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			if (Answer)
			{
				loop = true;
				AbstractManager<SaveFileManager>.GetInstance().SaveFileDelete(delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
				loop = true;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "セーブファイルを削除しました", SimpleWindowManager.ButtonType.OK_Only, delegate (int a)
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}
			else
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}
		}
		else
		{
			loop = true;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "セーブファイルがない", SimpleWindowManager.ButtonType.OK_Only, delegate (int a)
			{
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		Finish();
		yield break;
	}

	private void PurchaseClearButtonDown(tk2dButton button)
	{
		if (this.UpdateFlg)
		{
			this.UpdateFlg = false;
			base.StartCoroutine(this.PurchaseClearCoroutine(delegate
			{
				this.UpdateFlg = true;
			}));
		}
	}

	private IEnumerator PurchaseClearCoroutine(Handler Finish)
	{
		bool loop = false;
		// Same flow as SaveBreakCoroutine, applied to the purchase file.
		if (AbstractManager<SaveFileManager>.GetInstance().PurchaseFileExists())
		{
			loop = true;
			bool Answer = false;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "購入情報を削除しますか？", SimpleWindowManager.ButtonType.Yes_No, delegate (int a)
			{
				if (a == 1)
				{
					Answer = true;
				}
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			if (Answer)
			{
				loop = true;
				AbstractManager<SaveFileManager>.GetInstance().PurchaseFileDelete(delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
				loop = true;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "購入情報を削除しました", SimpleWindowManager.ButtonType.OK_Only, delegate (int a)
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}
			else
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}
		}
		else
		{
			loop = true;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "購入情報がない", SimpleWindowManager.ButtonType.OK_Only, delegate (int a)
			{
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		Finish();
		yield break;
	}

	public void DestroyEvent()
	{
		// No-op unless the UI exists: TitleUIScreen is set by the creation callback and cleared at
		// the end here, so a second call does nothing.
		if (this.TitleUIScreen != null)
		{
			// Removing a new delegate for the same method and target matches the one added during
			// creation, so each subscription is undone.
			AbstractManager<NewGameManager>.GetInstance().NameInputEvent -= new HandlerHandler(this.StartNameInput);
			this.UIModel.PushButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.StartButtonDown);
			this.UIModel.NameInputOkButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.NameInputOKButton);
			this.UIModel.NameInputButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.NameInputButton);
			this.UIModel.SaveBreakButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.SaveBreakButtonDown);
			this.UIModel.PurchaseClearButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.PurchaseClearButtonDown);
			this.UIModel.CacheClearButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.CacheClearButtonDown);
			this.UIModel.EffectEnableButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.EffectEbable);
			this.UIModel.FPSButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.FPSChange);
			this.UIModel.InheritingButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.DataInheritingEvent);
			this.UIModel.RepairButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.DataRepair);
			this.UIModel.DALTALORLogoTrigger.AnimationFinish -= new Handler(this.LogoAnimationEnd);
			// The model reference is dropped before the object is destroyed; UnloadUnusedAssets
			// then frees assets that nothing references any more.
			this.UIModel = null;
			UnityEngine.Object.Destroy(this.TitleUIScreen);
			this.TitleUIScreen = null;
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Called when the logo animation finishes; opens the gate for the menu and stores the BGM ID
	/// that BGMSoundID exposes.
	/// </summary>
	public void LogoAnimationEnd()
	{
		this.UpdateFlg = true;
		this.bgmSoundID = AbstractManager<SoundManager>.GetInstance().PlaySound(701, 0);
	}

	private void DataInheritingEvent(tk2dButton button)
	{
		if (this.UpdateFlg)
		{
			this.UpdateFlg = false;
			AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);
			base.StartCoroutine(this.DataInheritingCoroutine(delegate
			{
				this.UpdateFlg = true;
			}));
		}
	}

	/// <summary>
	/// Requests the transfer page URL, retrying on errors that ErrorCheck allows, then opens it in
	/// a web view with a freshly generated UUID.
	/// </summary>
	private IEnumerator DataInheritingCoroutine(Handler Finish)
	{
		bool loop = true;
		string url = string.Empty;
		int error = 0;
		for (; ; )
		{
			UserGetBridgeUrlPost post = new UserGetBridgeUrlPost();
			post.SetType(2);
			error = 0;
			loop = true;
			AbstractManager<APIManager>.GetInstance().UserGetBridgeUrl(delegate (UserGetBridgeUrlReceived _received)
			{
				url = _received.BridgeUrl;
				loop = false;
			}, delegate (int _error)
			{
				error = _error;
				loop = false;
			}, post);
			while (loop)
			{
				yield return null;
			}
			// ErrorCheck decides: BackToTitle ends the coroutine without Finish, so the gate is
			// not reopened here; None stops retrying and calls Finish; any other result shows the
			// connection message and repeats the request.
			if (error != 0)
			{
				bool e_loop = true;
				ErrorExecute error_exec = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, delegate (ErrorExecute x)
				{
					error_exec = x;
					e_loop = false;
				});
				while (e_loop)
				{
					yield return 0;
				}
				if (error_exec == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				if (error_exec == ErrorExecute.None)
				{
					break;
				}
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}
			else
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				string newUUID = UUIDGetter.UUID();
				// The returned URL is a template: every {UUID} becomes the new UUID and every
				// {typeId} the string form of the platform type.
				url = url.Replace("{UUID}", newUUID);
				url = url.Replace("{typeId}", WWWPostBaseModel.GetPlatformType().ToString());
				// The new UUID is kept in NewGameManager and persisted as the provisional UUID
				// before the page opens, which hides the transfer button on later title builds
				// even if the page is closed early.
				AbstractManager<NewGameManager>.GetInstance().UUID = newUUID;
				AbstractManager<SaveFileManager>.GetInstance().SetProvUUID(newUUID);
				AbstractManager<SaveFileManager>.GetInstance().SaveFileProvUUIDSave();
				loop = true;
				// The web screen's close callback ends the wait; control then leaves the retry
				// loop and calls Finish.
				AbstractManager<WebviewManager>.GetInstance().CreateWebScreen(url, delegate ()
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
				break;
			}
		}
		Finish();
		yield break;
	}

	private void DataRepair(tk2dButton button)
	{
		if (this.UpdateFlg)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);
			this.UpdateFlg = false;
			base.StartCoroutine(this.DataRepairCoroutine(delegate
			{
				this.UpdateFlg = true;
			}));
		}
	}

	private IEnumerator DataRepairCoroutine(Handler Finish)
	{
		bool wait = true;
		int ans = 0;
		// ans receives the pressed button; only 1 runs the repair, and anything else plays sound
		// 4.
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("data_repair_confirmation", SystemMessageManager.TYPE.SYSTEM, delegate (int x)
		{
			ans = x;
			wait = false;
		}, new object[0]);
		while (wait)
		{
			yield return 0;
		}
		if (ans == 1)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);
			// Records cached bustup files as downloaded assets before the repair message and path
			// deletion.
			this.DownloadBustupCheck();
			// wait is already false from the confirmation, so this message is not awaited; after
			// one frame the local path is deleted.
			AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("data_repair", SystemMessageManager.TYPE.SYSTEM, delegate (int x)
			{
				wait = false;
			}, new object[0]);
			yield return 0;
			AbstractManager<DirectoryManager>.GetInstance().DeleteLocalCreatePath();
			wait = true;
			// The completion message closes the window from its callback, and the window is closed
			// again after the branch.
			AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("data_repair_complete", SystemMessageManager.TYPE.SYSTEM, delegate (int x)
			{
				wait = false;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}, new object[0]);
			while (wait)
			{
				yield return 0;
			}
		}
		else
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound(4, 0);
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		Finish();
		yield break;
	}

	private void DownloadBustupCheck()
	{
		// Lists cached bustup files and records each as a downloaded AdventureBustup asset, keyed
		// by its cache-relative path.
		string bustupDir = FileManager.GetCachePath() + AbstractManager<DirectoryManager>.GetInstance().AdvBustupDirectoryPath;
		List<DownloadAssetCollection> list = new List<DownloadAssetCollection>();
		// Any exception, such as a missing bustup directory, is swallowed and leaves the saved
		// asset list unchanged.
		try
		{
			string[] files = System.IO.Directory.GetFiles(bustupDir);
			foreach (string file in files)
			{
				// Strips the cache root, e.g. root /c/ and file /c/adv/a.png give adv/a.png;
				// Replace removes every occurrence, not only the prefix.
				string relativePath = file.Replace(FileManager.GetCachePath(), string.Empty);
				list.Add(new DownloadAssetCollection((int)DirectoryManager.Directories.AdventureBustup, relativePath));
			}
			// Saves only when more files are found than the stored list holds, so a shorter scan
			// never overwrites a longer saved list.
			if (list.Count > AbstractManager<SaveFileManager>.GetInstance().GetLoadDownloadAssetsLength())
			{
				AbstractManager<SaveFileManager>.GetInstance().SaveDownloadAssets(list.ToArray());
			}
		}
		catch
		{
		}
	}

	private void DALTALORBridge(tk2dButton button)
	{
		if (this.UpdateFlg)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);
			Application.OpenURL(string.Empty);
		}
	}

	private void GooglePlayButton(tk2dButton button)
	{
		if (this.UpdateFlg)
		{
			NewGameManager.DebugLog("Touch GooglePlayButton");
			this.UpdateFlg = false;
			base.StartCoroutine(this.GoogleLoginCoroutine(delegate
			{
				this.UpdateFlg = true;
			}));
		}
	}

	private IEnumerator GoogleLoginCoroutine(Handler Finish)
	{
		bool wait = false;
		AbstractManager<SocialAPIManager>.GetInstance().Initialize(delegate (bool Success)
		{
			if (Success)
			{
				AbstractManager<SocialAPIManager>.GetInstance().Login(delegate (bool result)
				{
					wait = false;
				});
			}
			else
			{
				wait = false;
			}
		});
		while (wait)
		{
			yield return 0;
		}
		Finish();
		yield break;
	}

	private void FPSChange(tk2dButton button)
	{
		// Not gated by UpdateFlg; NewGameManager changes the rate and the label is rebuilt from
		// Application.targetFrameRate.
		AbstractManager<NewGameManager>.GetInstance().FPSChange();
		this.SetFPSText();
	}

	private void EffectEbable(tk2dButton button)
	{
		// Not gated either; flips the saved effect flag and refreshes its labels.
		bool effectEnable = AbstractManager<SaveFileManager>.GetInstance().EffectEnable;
		AbstractManager<SaveFileManager>.GetInstance().EffectEnable = !effectEnable;
		this.SetEffectText();
	}

	public GameObject Anchor;

	public GameObject DownloadScreenAnchor;

	/// <summary>
	/// Title UI instance from TitleFactory; non-null means the UI exists, which DestroyEvent
	/// checks.
	/// </summary>
	private GameObject TitleUIScreen;

	private TitleUIModel UIModel;

	private bool LogoStart;

	/// <summary>
	/// Invoked by the start button after the gate closes; set from outside this class.
	/// </summary>
	public Handler StartGame;

	/// <summary>
	/// Input gate read by the start, menu and Escape handlers; closed during loading, the logo and
	/// every dialog flow.
	/// </summary>
	private bool UpdateFlg;

	private int bgmSoundID;

	private bool NameInputLoop;

	private bool InputOpen;

	private bool containsNgWord;

	/// <summary>
	/// Name being entered, copied from the keyboard's field after each edit.
	/// </summary>
	private string Name;
}
