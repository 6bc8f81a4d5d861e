using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x02000694 RID: 1684
public class TitleScreenController : MonoBehaviour
{
	// Token: 0x0200092A RID: 2346
	public enum TitleType
	{
		// Token: 0x0400487F RID: 18559
		TitleMain
	}

	// Token: 0x17000446 RID: 1094
	// (get) Token: 0x060026AF RID: 9903 RVA: 0x00192E69 File Offset: 0x00191069
	public TitleScreenController.TitleType NowType { get; private set; }

	// Token: 0x060026B0 RID: 9904 RVA: 0x00192E73 File Offset: 0x00191073
	public void SetUpdateFlg(bool b)
	{
		// Overload of the parameterless SetUpdateFlg below; this one can also clear the flag,
		// which blocks every guarded button and the Escape quit prompt.
		this.UpdateFlg = b;
	}

	// Token: 0x17000447 RID: 1095
	// (get) Token: 0x060026B1 RID: 9905 RVA: 0x00192E7C File Offset: 0x0019107C
	public int BGMSoundID
	{
		get
		{
			// Stays -1 until LogoAnimationEnd starts the title music, so callers must treat -1 as
			// "no BGM playing yet".
			return this.bgmSoundID;
		}
	}

	// Token: 0x17000448 RID: 1096
	// (get) Token: 0x060026B2 RID: 9906 RVA: 0x00192E84 File Offset: 0x00191084
	public Camera ViewCamera { get; private set; }

	// Token: 0x060026B5 RID: 9909 RVA: 0x001A7EA0 File Offset: 0x001A60A0
	public void TitleScreenCreate(Handler Finish)
	{
		// Reset before the UI model loads so a repeated create never shows an old BGM handle or
		// leaves input open while the screen is still loading.
		this.bgmSoundID = -1;
		this.UpdateFlg = false;
		this.NowType = TitleScreenController.TitleType.TitleMain;
		// Subscribed here and removed only in DestroyEvent; creating the screen twice without
		// destroying it would start name input twice per event.
		AbstractManager<NewGameManager>.GetInstance().NameInputEvent += new HandlerHandler(this.StartNameInput);
		base.StartCoroutine(this.TitleScreenCreateCoroutine(Finish));
	}

	// Token: 0x060026B6 RID: 9910 RVA: 0x001A7F0E File Offset: 0x001A610E
	private IEnumerator TitleScreenCreateCoroutine(Handler Finish)
	{
		bool loop = true;
		// The model is created asynchronously; nothing below may touch TitleUIScreen or UIModel
		// until the callback clears loop.
		AbstractManager<TitleFactory>.GetInstance().CreateModel(TitleFactory.ModelType.Title, delegate (GameObject obj)
		{
			this.TitleUIScreen = obj;
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		// Parenting to Anchor must come first so the title UI is positioned under the scene's
		// anchor before cameras and buttons are wired.
		this.TitleUIScreen.transform.parent = this.Anchor.transform;
		this.UIModel = this.TitleUIScreen.GetComponent<TitleUIModel>();
		// Every tk2dButton below gets this camera because button hit tests are done through the
		// camera that renders them.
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
		// Name entry stays hidden until NewGameManager raises NameInputEvent.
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
		// The logo animation's end is what first sets UpdateFlg, so no guarded button responds
		// before the logo finishes or is cut short.
		this.UIModel.DALTALORLogoTrigger.AnimationFinish += new Handler(this.LogoAnimationEnd);
		// These debug and clearing tools are wired above but hidden; enabling one of these objects
		// is enough to make it usable.
		this.UIModel.GoogleIconButton.SetActive(false);
		this.UIModel.DALTALORButton.gameObject.SetActive(false);
		this.UIModel.SaveBreakButton.gameObject.SetActive(false);
		this.UIModel.PurchaseClearButton.gameObject.SetActive(false);
		this.UIModel.FPSButton.gameObject.SetActive(false);
		this.UIModel.EffectEnableButton.gameObject.SetActive(false);
		this.UIModel.CacheClearButton.gameObject.SetActive(false);
		// Device transfer is offered only on a device with neither a save file nor a provisional
		// UUID, so an existing or pending save is never overwritten by a transfer.
		if (AbstractManager<SaveFileManager>.GetInstance().SaveFileExists() || AbstractManager<SaveFileManager>.GetInstance().SaveFileProvUUIDExists())
		{
			this.UIModel.InheritingButton.gameObject.SetActive(false);
		}
		// These loads must run before GetFriendCode, which reads data they fill in.
		AbstractManager<SaveFileManager>.GetInstance().SaveFileTypeLoad();
		AbstractManager<SaveFileManager>.GetInstance().SaveFileFriendCodeLoad();
		AbstractManager<SaveFileManager>.GetInstance().LoadOptionSettingsSaveFile();
		string friend = AbstractManager<SaveFileManager>.GetInstance().GetFriendCode();
		int i;
		for (i = 0; i < this.UIModel.MyUserIdTexts.Length; i++)
		{
			// A null friend code means no user yet: the texts are blanked and the whole ID group
			// is hidden.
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
		// Invoked only after all wiring is done, so the caller may rely on UIModel being ready.
		Finish.Invoke();
		yield break;
	}

	// Token: 0x060026B7 RID: 9911 RVA: 0x001A7F33 File Offset: 0x001A6133
	public void SetUpdateFlg()
	{
		this.UpdateFlg = true;
	}

	// Token: 0x060026B8 RID: 9912 RVA: 0x00192237 File Offset: 0x00190437
	public void TitleStart()
	{
	}

	// Token: 0x060026B9 RID: 9913 RVA: 0x001A7FC6 File Offset: 0x001A61C6
	private void Awake()
	{
		// Cleared on every load so a UUID left from an earlier session or an unfinished transfer
		// is not reused.
		AbstractManager<NewGameManager>.GetInstance().UUID = null;
	}

	// Token: 0x060026BA RID: 9914 RVA: 0x001A7FD4 File Offset: 0x001A61D4
	private void Update()
	{
		// Runs once on the first frame, after TitleScreenCreate has finished, to start the logo
		// animation.
		if (!this.LogoStart)
		{
			this.LogoStart = true;
			this.UIModel.DALTALORLogoRoot.GetComponent<Animator>().SetTrigger(this.UIModel.LogoAnimationStartTrigger);
			AbstractManager<ScreenManager>.GetInstance().PerformanceOpen();
		}
		// A tap before the title is active skips the logo animation; its finish event then enables
		// input.
		if (!this.UpdateFlg && this.LogoStart && Input.GetMouseButtonDown(0))
		{
			this.UIModel.DALTALORLogoRoot.GetComponent<Animator>().SetTrigger(this.UIModel.TitleCutTriggerName);
		}
		// Input is disabled while the quit dialog is open and restored only if the player
		// declines.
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

	// Token: 0x060026BB RID: 9915 RVA: 0x001A80B4 File Offset: 0x001A62B4
	private void SetFPSText()
	{
		int targetFrameRate = Application.targetFrameRate;
		for (int i = 0; i < this.UIModel.FPSTexts.Length; i++)
		{
			this.UIModel.FPSTexts[i].text = "Now:" + Convert.ToString(targetFrameRate) + "FPS";
		}
	}

	// Token: 0x060026BC RID: 9916 RVA: 0x001A810C File Offset: 0x001A630C
	private void SetEffectText()
	{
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

	// Token: 0x060026BD RID: 9917 RVA: 0x001A8165 File Offset: 0x001A6365
	private void StartButtonDown(tk2dButton button)
	{
		// Clearing UpdateFlg before StartGame stops a second tap from starting the game twice; it
		// is never set back here.
		if (this.UpdateFlg)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound(501, 0);
			this.UpdateFlg = false;
			this.StartGame();
		}
	}

	// Token: 0x060026BE RID: 9918 RVA: 0x001A8189 File Offset: 0x001A6389
	public void StartNameInput(Handler Finish)
	{
		base.StartCoroutine(this.NameInputCoroutine(Finish));
	}

	// Token: 0x060026BF RID: 9919 RVA: 0x001A819A File Offset: 0x001A639A
	private IEnumerator NameInputCoroutine(Handler Finish)
	{
		// State is reset on every entry so a retry after a rejected name starts with an empty
		// field.
		this.NameInputLoop = true;
		this.InputOpen = false;
		this.Name = string.Empty;
		this.SetNameText(this.Name);
		this.UIModel.NameInputRoot.SetActive(true);
		for (; ; )
		{
			// NameInputLoop is cleared by the OK button; only then is the name checked.
			while (this.NameInputLoop)
			{
				if (this.InputOpen)
				{
					bool loop = true;
					// Keyboard input is limited to 10 characters and seeded with the current name.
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
			// An empty name shows a message and reopens input instead of finishing.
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
		this.UIModel.NameInputRoot.SetActive(false);
		// Only a name that is non-empty and passes the check reaches SetUserName.
		AbstractManager<NewGameManager>.GetInstance().SetUserName(this.Name);
		Finish();
		yield break;
	}

	// Token: 0x060026C0 RID: 9920 RVA: 0x001A81B0 File Offset: 0x001A63B0
	private void NameInputOKButton(tk2dButton button)
	{
		this.NameInputLoop = false;
	}

	// Token: 0x060026C1 RID: 9921 RVA: 0x001A81B9 File Offset: 0x001A63B9
	private void NameInputButton(tk2dButton button)
	{
		this.InputOpen = true;
	}

	// Token: 0x060026C2 RID: 9922 RVA: 0x001A81C4 File Offset: 0x001A63C4
	private void SetNameText(string name)
	{
		for (int i = 0; i < this.UIModel.NameText.Length; i++)
		{
			this.UIModel.NameText[i].text = name;
		}
	}

	// Token: 0x060026C3 RID: 9923 RVA: 0x001A81FD File Offset: 0x001A63FD
	private void CacheClearButtonDown(tk2dButton button)
	{
		// Each hidden tool clears UpdateFlg for its whole dialog sequence and restores it through
		// Finish, so two tools never run at once.
		if (this.UpdateFlg)
		{
			this.UpdateFlg = false;
			base.StartCoroutine(this.CacheClearCoroutine(delegate
			{
				this.UpdateFlg = true;
			}));
		}
	}

	// Token: 0x060026C4 RID: 9924 RVA: 0x001A8226 File Offset: 0x001A6426
	private IEnumerator CacheClearCoroutine(Handler Finish)
	{
		bool loop = false;
		loop = true;
		bool Answer = false;
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "キャッシュを削除しますか？", SimpleWindowManager.ButtonType.No_Yes, delegate (int a)
		{
			// With No_Yes the Yes button reports 1; any other result leaves Answer false and
			// nothing is cleared.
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
			// Clears Unity's asset bundle cache only; save data is untouched.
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
		Finish();
		yield break;
	}

	// Token: 0x060026C5 RID: 9925 RVA: 0x001A823C File Offset: 0x001A643C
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

	// Token: 0x060026C6 RID: 9926 RVA: 0x001A8265 File Offset: 0x001A6465
	private IEnumerator SaveBreakCoroutine(Handler Finish)
	{
		bool loop = false;
		// With no save file only a notice is shown and nothing is deleted.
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
				// The completion notice waits for the delete callback so it is never shown before
				// the file is gone.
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

	// Token: 0x060026C7 RID: 9927 RVA: 0x001A827B File Offset: 0x001A647B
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

	// Token: 0x060026C8 RID: 9928 RVA: 0x001A82A4 File Offset: 0x001A64A4
	private IEnumerator PurchaseClearCoroutine(Handler Finish)
	{
		bool loop = false;
		// Purchase data follows the same confirm, delete, notify flow as the save file.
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

	// Token: 0x060026C9 RID: 9929 RVA: 0x001A82BC File Offset: 0x001A64BC
	public void DestroyEvent()
	{
		// The null check makes a second call do nothing, since the UI and its handlers are
		// released the first time.
		if (this.TitleUIScreen != null)
		{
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
			// UIModel is cleared before the UI object is destroyed; any later button or Update
			// call on this controller will fail.
			this.UIModel = null;
			UnityEngine.Object.Destroy(this.TitleUIScreen);
			this.TitleUIScreen = null;
			// Runs after Destroy so assets used only by the title UI can be released.
			Resources.UnloadUnusedAssets();
		}
	}

	// Token: 0x060026CA RID: 9930 RVA: 0x001A8506 File Offset: 0x001A6706
	public void LogoAnimationEnd()
	{
		this.UpdateFlg = true;
		// Keeps the sound handle so other code can stop the title music through BGMSoundID.
		this.bgmSoundID = AbstractManager<SoundManager>.GetInstance().PlaySound(701, 0);
	}

	// Token: 0x060026CB RID: 9931 RVA: 0x001A8524 File Offset: 0x001A6724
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

	// Token: 0x060026CC RID: 9932 RVA: 0x001A854D File Offset: 0x001A674D
	private IEnumerator DataInheritingCoroutine(Handler Finish)
	{
		bool loop = true;
		string url = string.Empty;
		int error = 0;
		for (; ; )
		{
			// Retries the request until it succeeds or the error handler says to stop.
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
				// BackToTitle leaves without calling Finish, so UpdateFlg stays false here.
				if (error_exec == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				// ErrorExecute.None ends the transfer without opening the page; any other result
				// shows the connection message and retries.
				if (error_exec == ErrorExecute.None)
				{
					break;
				}
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}
			else
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				// A fresh UUID is created for every transfer attempt and put into the page URL.
				string newUUID = UUIDGetter.UUID();
				url = url.Replace("{UUID}", newUUID);
				// The {typeId} placeholder receives the platform type from WWWPostBaseModel.
				url = url.Replace("{typeId}", WWWPostBaseModel.GetPlatformType().ToString());
				// The UUID is saved as provisional before the page opens, so the next launch still
				// knows it if the app closes during the transfer; this also hides the transfer
				// button from then on.
				AbstractManager<NewGameManager>.GetInstance().UUID = newUUID;
				AbstractManager<SaveFileManager>.GetInstance().SetProvUUID(newUUID);
				AbstractManager<SaveFileManager>.GetInstance().SaveFileProvUUIDSave();
				loop = true;
				// Waits until the web page is closed by the player before input is restored.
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

	// Token: 0x060026CD RID: 9933 RVA: 0x001A8563 File Offset: 0x001A6763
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

	// Token: 0x060026CE RID: 9934 RVA: 0x001A858C File Offset: 0x001A678C
	private IEnumerator DataRepairCoroutine(Handler Finish)
	{
		bool wait = true;
		int ans = 0;
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("data_repair_confirmation", SystemMessageManager.TYPE.SYSTEM, delegate (int x)
		{
			ans = x;
			wait = false;
		}, new object[0]);
		while (wait)
		{
			yield return 0;
		}
		// 1 means the player confirmed the repair.
		if (ans == 1)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);
			// Rebuilds the download asset list before local files are deleted.
			this.DownloadBustupCheck();
			AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("data_repair", SystemMessageManager.TYPE.SYSTEM, delegate (int x)
			{
				wait = false;
			}, new object[0]);
			// Only one frame passes here; this wait is not tied to the message being closed.
			yield return 0;
			AbstractManager<DirectoryManager>.GetInstance().DeleteLocalCreatePath();
			wait = true;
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

	// Token: 0x060026CF RID: 9935 RVA: 0x001A85A4 File Offset: 0x001A67A4
	private void DownloadBustupCheck()
	{
		// Lists cached bustup files and records each as a downloaded AdventureBustup asset, keyed
		// by its cache-relative path.
		string bustupDir = FileManager.GetCachePath() + AbstractManager<DirectoryManager>.GetInstance().AdvBustupDirectoryPath;
		List<DownloadAssetCollection> list = new List<DownloadAssetCollection>();
		try
		{
			string[] files = System.IO.Directory.GetFiles(bustupDir);
			foreach (string file in files)
			{
				string relativePath = file.Replace(FileManager.GetCachePath(), string.Empty);
				list.Add(new DownloadAssetCollection((int)DirectoryManager.Directories.AdventureBustup, relativePath));
			}
			// The saved list is replaced only when more files were found than it holds, so a
			// shorter scan never shrinks it.
			if (list.Count > AbstractManager<SaveFileManager>.GetInstance().GetLoadDownloadAssetsLength())
			{
				AbstractManager<SaveFileManager>.GetInstance().SaveDownloadAssets(list.ToArray());
			}
		}
		catch
		{
		}
	}

	// Token: 0x060026D0 RID: 9936 RVA: 0x001A8660 File Offset: 0x001A6860
	private void DALTALORBridge(tk2dButton button)
	{
		if (this.UpdateFlg)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);
			Application.OpenURL(string.Empty);
		}
	}

	// Token: 0x060026D1 RID: 9937 RVA: 0x001A8681 File Offset: 0x001A6881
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

	// Token: 0x060026D2 RID: 9938 RVA: 0x001A86AA File Offset: 0x001A68AA
	private IEnumerator GoogleLoginCoroutine(Handler Finish)
	{
		// wait starts false, so this coroutine finishes at once without waiting for login.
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

	// Token: 0x060026D3 RID: 9939 RVA: 0x001A86C0 File Offset: 0x001A68C0
	private void FPSChange(tk2dButton button)
	{
		// The text is refreshed after the change so it shows the new target frame rate.
		AbstractManager<NewGameManager>.GetInstance().FPSChange();
		this.SetFPSText();
	}

	// Token: 0x060026D4 RID: 9940 RVA: 0x001A86D4 File Offset: 0x001A68D4
	private void EffectEbable(tk2dButton button)
	{
		bool effectEnable = AbstractManager<SaveFileManager>.GetInstance().EffectEnable;
		// Flips the stored setting each press; the text is refreshed to match.
		AbstractManager<SaveFileManager>.GetInstance().EffectEnable = !effectEnable;
		this.SetEffectText();
	}

	// Token: 0x04004874 RID: 18548
	public GameObject Anchor;

	// Token: 0x04004875 RID: 18549
	public GameObject DownloadScreenAnchor;

	// Token: 0x04004876 RID: 18550
	private GameObject TitleUIScreen;

	// Token: 0x04004877 RID: 18551
	private TitleUIModel UIModel;

	// Token: 0x04004878 RID: 18552
	private bool LogoStart;

	// Token: 0x04004879 RID: 18553
	public Handler StartGame;

	// Token: 0x0400487B RID: 18555
	private bool UpdateFlg;

	// Token: 0x0400487C RID: 18556
	private int bgmSoundID;

	// Token: 0x0400487D RID: 18557
	private bool NameInputLoop;

	// Token: 0x0400487E RID: 18558
	private bool InputOpen;

	// Token: 0x0400487F RID: 18559
	private bool containsNgWord;

	// Token: 0x04004880 RID: 18560
	private string Name;
}
