/*
 * Keeps the game's local save data in memory as one model object per file and moves it to and from
 * storage through SerializeHelper and FileManager. Setters create a model on first use, getters
 * fall back to 0 or null when nothing is held, and most Load methods replace the in-memory model
 * with whatever the file yields, null when it is missing. The player, graphic-version, return and
 * encryption-check files exist in two slots, One and Two, told apart by a name prefix, and the
 * active slot comes from the stored type model. C_SaveFileAllSave can write every slot-based model
 * into the inactive slot, and C_SaveFileDelete removes that same inactive slot's files. Player and
 * option values are pulled from and pushed back to PlayerInfoManager, TrialManager, BoxManager,
 * SoundManager and NewGameManager.
 */
using System;
using System.IO;
using UnityEngine;

public class SaveFileManager : AbstractManager<SaveFileManager>
{
	/// <summary>
	/// Slot selector. One and Two index saveTypeName by their value minus one, and None means "use
	/// the stored active slot" wherever GetSaveFileName receives it.
	/// </summary>
	public enum SaveFileType
	{
		None,
		One,
		Two
	}

	[HideInInspector]
	public bool EffectEnable = true;

	/// <summary>
	/// In-memory copies of each save file. Setters build them lazily, and the Load methods
	/// overwrite them with what was read, or with null when the file is missing.
	/// </summary>
	private SaveFileDataStatusModel saveFile;

	private SaveFilePlayerInfoDataStatusModel saveFilePlayerInfo;

	private SaveFileGraphicVersionStatusModel saveFileGraphicVersion;

	private ReturnSaveModel1 saveFileReturnInfo1;

	private ReturnSaveModel2 saveFileReturnInfo2;

	private ReturnSaveModel3 saveFileReturnInfo3;

	private SaveFileTutorialProgressModel saveFileTutorialInfo;

	private SaveFileFriendCodeModel saveFileFriendCodeInfo;

	private SaveiFileOptionModel saveFileOptionSettings;

	private SaveFileDLAssets saveFileDownloadAssetsData;

	private SaveFileEncryptionCheck saveFileEncryptionInfo;

	private SaveFileTypeModel saveFileTypeInfo;

	private SaveFileProvUUIDModel saveFileProvUUIDInfo;

	/// <summary>
	/// File names used with FileManager. In the save, load and slot-delete methods, a1, a2, b0 to
	/// b2 and d1 go through GetSaveFileName; the other names are used as they are.
	/// </summary>
	private string SaveFileName = "a0.dat";

	private string SaveFilePlayerInfo = "a1.dat";

	private string SaveFileGraphicVersion = "a2.dat";

	private string SaveFileReturnInfo1 = "b0.dat";

	private string SaveFileReturnInfo2 = "b1.dat";

	private string SaveFileReturnInfo3 = "b2.dat";

	private string SaveFileName_TutorialProgress = "c0.dat";

	private string SaveFileFriendCodeName = "c1.dat";

	private string SaveFileOptionName = "c2.dat";

	private string SaveFileNameDLAssets = "d0.dat";

	private string SaveFileEncryptionCheckName = "d1.dat";

	private string SaveFileTypeName = "d2.dat";

	private string SaveFileProvUUIDName = "d3.dat";

	private string SaveFileGoogleLoginInfo = "g.dat";

	/// <summary>
	/// Name prefixes per slot: One uses the first entry and Two uses "Two_".
	/// </summary>
	private string[] saveTypeName = new string[2]
	{
		string.Empty,
		"Two_"
	};

	/// <summary>
	/// Builds a slot-specific file name by prefixing Name. For example, Two with "a1.dat" gives
	/// "Two_a1.dat". None is first replaced by the stored active slot.
	/// </summary>
	private string GetSaveFileName(string Name, SaveFileType type)
	{
		if (type == SaveFileType.None)
		{
			type = GetSaveFileType();
		}
		// The enum's value minus one is the index, so One reads entry 0 and Two reads entry 1.
		return saveTypeName[(int)type - 1] + Name;
	}

	/// <summary>
	/// Only the first call has any effect. Once saveFile exists, later calls leave its ID and key
	/// unchanged. The model reaches disk only through SaveFileSave.
	/// </summary>
	public void SetUserID(int ID, string AuthKey)
	{
		if (saveFile == null)
		{
			saveFile = new SaveFileDataStatusModel();
			saveFile.UserID = ID;
			saveFile.AuthKey = AuthKey;
		}
	}

	/// <summary>
	/// Follows the same first-call-only rule as the two-argument overload, and also stores the
	/// uuid.
	/// </summary>
	public void SetUserID(int ID, string AuthKey, string uuid)
	{
		if (saveFile == null)
		{
			saveFile = new SaveFileDataStatusModel();
			saveFile.UserID = ID;
			saveFile.AuthKey = AuthKey;
			saveFile.UuID = uuid;
		}
	}

	public void SetTutorialProgress(int progress)
	{
		if (saveFileTutorialInfo == null)
		{
			saveFileTutorialInfo = new SaveFileTutorialProgressModel();
		}
		saveFileTutorialInfo.TutorialProgress = progress;
	}

	/// <summary>
	/// Returns 0 when no progress has been set or loaded.
	/// </summary>
	public int GetSaveTutorialProgress()
	{
		if (saveFileTutorialInfo != null)
		{
			return saveFileTutorialInfo.TutorialProgress;
		}
		return 0;
	}

	public void SetFriendCode(string Code)
	{
		if (saveFileFriendCodeInfo == null)
		{
			saveFileFriendCodeInfo = new SaveFileFriendCodeModel();
		}
		saveFileFriendCodeInfo.FriendCode = Code;
	}

	public string GetFriendCode()
	{
		if (saveFileFriendCodeInfo != null)
		{
			return saveFileFriendCodeInfo.FriendCode;
		}
		return null;
	}

	/// <summary>
	/// C_SaveFileLoadSuccessCheck later compares against this stored ID. GetEncryptionInfo reports
	/// 0 when no model is held.
	/// </summary>
	public void SetEncryptionInfo(int UserID)
	{
		if (saveFileEncryptionInfo == null)
		{
			saveFileEncryptionInfo = new SaveFileEncryptionCheck();
		}
		saveFileEncryptionInfo.UserID = UserID;
	}

	public int GetEncryptionInfo()
	{
		if (saveFileEncryptionInfo != null)
		{
			return saveFileEncryptionInfo.UserID;
		}
		return 0;
	}

	public SaveFilePlayerInfoDataStatusModel GetSaveFilePlayerInfo()
	{
		return saveFilePlayerInfo;
	}

	/// <summary>
	/// Changes memory only. SaveFileTypeSave writes the model to its fixed name, which has no slot
	/// prefix, so it is read the same way whichever slot is active.
	/// </summary>
	public void SetSaveFileType(SaveFileType t)
	{
		if (saveFileTypeInfo == null)
		{
			saveFileTypeInfo = new SaveFileTypeModel();
		}
		saveFileTypeInfo.SaveFileType = (int)t;
	}

	/// <summary>
	/// With no type model held, the active slot is One, and GetSaveFileName then resolves None to
	/// One.
	/// </summary>
	public SaveFileType GetSaveFileType()
	{
		if (saveFileTypeInfo != null)
		{
			return (SaveFileType)saveFileTypeInfo.SaveFileType;
		}
		return SaveFileType.One;
	}

	/// <summary>
	/// Snapshots the current team number, trial info and box sort info from their managers into the
	/// model. SaveFilePlayerInfoLoad hands the same three values back. Nothing is written until
	/// SaveFilePlayerInfoSave or C_SaveFileAllSave runs.
	/// </summary>
	public void SetPlayerInfo(int[] FavoriteUserID)
	{
		if (saveFilePlayerInfo == null)
		{
			saveFilePlayerInfo = new SaveFilePlayerInfoDataStatusModel();
		}
		saveFilePlayerInfo.FavoriteUserID = FavoriteUserID;
		saveFilePlayerInfo.SelectUnitNumber = PlayerInfoManager.GetInstance().GetNowSelectTeamNumber;
		saveFilePlayerInfo.TrialInfo = TrialManager.GetInstance().GetSaveInfo();
		saveFilePlayerInfo.SortInfo = BoxManager.GetInstance().SaveInfo;
	}

	/// <summary>
	/// Returns 0 when no player info is held.
	/// </summary>
	public int GetSaveNowSelectTeamNumber()
	{
		if (saveFilePlayerInfo == null)
		{
			return 0;
		}
		return saveFilePlayerInfo.SelectUnitNumber;
	}

	public SaveFileGraphicVersionStatusModel GetSaveFileGraphicVersion()
	{
		return saveFileGraphicVersion;
	}

	public void SetGraphicVersionInfo(GraphicAssetBundleVersionModel[] models)
	{
		if (saveFileGraphicVersion == null)
		{
			saveFileGraphicVersion = new SaveFileGraphicVersionStatusModel();
		}
		saveFileGraphicVersion.GraphicVersions = models;
	}

	/// <summary>
	/// Each of these setters stores the reference as given. A null here makes C_SaveFileAllSave
	/// skip that file.
	/// </summary>
	public void SetReturnInfo1(ReturnSaveModel1 model)
	{
		saveFileReturnInfo1 = model;
	}

	public void SetReturnInfo2(ReturnSaveModel2 model)
	{
		saveFileReturnInfo2 = model;
	}

	public void SetReturnInfo3(ReturnSaveModel3 model)
	{
		saveFileReturnInfo3 = model;
	}

	public ReturnSaveModel1 GetReturnInfo1()
	{
		return saveFileReturnInfo1;
	}

	public ReturnSaveModel2 GetReturnInfo2()
	{
		return saveFileReturnInfo2;
	}

	public ReturnSaveModel3 GetReturnInfo3()
	{
		return saveFileReturnInfo3;
	}

	public void SetProvUUID(string uuid)
	{
		if (saveFileProvUUIDInfo == null)
		{
			saveFileProvUUIDInfo = new SaveFileProvUUIDModel();
		}
		saveFileProvUUIDInfo.uuid = uuid;
	}

	public string GetProvUUID()
	{
		if (saveFileProvUUIDInfo != null)
		{
			return saveFileProvUUIDInfo.uuid;
		}
		return null;
	}

	/// <summary>
	/// Creates an empty file whose existence alone acts as the flag. File.Create replaces any
	/// existing file, and the using block disposes the stream.
	/// </summary>
	public void SaveFileGoogleLogin()
	{
		string path = FileManager.GetSandboxRootPath() + SaveFileGoogleLoginInfo;
		using (FileStream fileStream = File.Create(path))
		{
			fileStream?.Close();
		}
	}

	public void DeleteFileGoogleLogin()
	{
		if (SaveFileGoogleLoginExist())
		{
			string path = FileManager.GetSandboxRootPath() + SaveFileGoogleLoginInfo;
			File.Delete(path);
		}
	}

	public bool SaveFileGoogleLoginExist()
	{
		return FileManager.Exists(SaveFileGoogleLoginInfo);
	}

	/// <summary>
	/// Writes the account model with the Save_Default helper under a fixed name that has no slot
	/// prefix.
	/// </summary>
	public void SaveFileSave()
	{
		SerializeHelper.Save_Default(saveFile, SaveFileName);
	}

	/// <summary>
	/// This method and the four Save methods after it each write one model under its name in slot
	/// t, or in the active slot when t is None.
	/// </summary>
	public void SaveFilePlayerInfoSave(SaveFileType t = SaveFileType.None)
	{
		SerializeHelper.Save(saveFilePlayerInfo, GetSaveFileName(SaveFilePlayerInfo, t));
	}

	public void SaveFileGraphicAssetVersionSave(SaveFileType t = SaveFileType.None)
	{
		SerializeHelper.Save(saveFileGraphicVersion, GetSaveFileName(SaveFileGraphicVersion, t));
	}

	public void SaveFileReturnInfo1Save(SaveFileType t = SaveFileType.None)
	{
		SerializeHelper.Save(saveFileReturnInfo1, GetSaveFileName(SaveFileReturnInfo1, t));
	}

	public void SaveFileReturnInfo2Save(SaveFileType t = SaveFileType.None)
	{
		SerializeHelper.Save(saveFileReturnInfo2, GetSaveFileName(SaveFileReturnInfo2, t));
	}

	public void SaveFileReturnInfo3Save(SaveFileType t = SaveFileType.None)
	{
		SerializeHelper.Save(saveFileReturnInfo3, GetSaveFileName(SaveFileReturnInfo3, t));
	}

	/// <summary>
	/// The fixed-name files below are written with n_Save and skipped while their model is null, so
	/// an unset value does not overwrite an existing file.
	/// </summary>
	public void FriendCodeSave()
	{
		if (saveFileFriendCodeInfo != null)
		{
			SerializeHelper.n_Save(saveFileFriendCodeInfo, SaveFileFriendCodeName);
		}
	}

	public void SaveFileTypeSave()
	{
		if (saveFileTypeInfo != null)
		{
			SerializeHelper.n_Save(saveFileTypeInfo, SaveFileTypeName);
		}
	}

	/// <summary>
	/// Unlike the other n_Save callers, this name is slot-prefixed, so C_SaveFileAllSave can place
	/// it alongside the other slot files.
	/// </summary>
	public void SaveFileEncryptionSave(SaveFileType t = SaveFileType.None)
	{
		if (saveFileEncryptionInfo != null)
		{
			SerializeHelper.n_Save(saveFileEncryptionInfo, GetSaveFileName(SaveFileEncryptionCheckName, t));
		}
	}

	public void SaveFileProvUUIDSave()
	{
		if (saveFileProvUUIDInfo != null)
		{
			SerializeHelper.n_Save(saveFileProvUUIDInfo, SaveFileProvUUIDName);
		}
	}

	/// <summary>
	/// Rebuilds the option model from the live settings, storing each bool as 1 or 0 via
	/// Convert.ToInt32. It applies the frame-rate mode right away and then writes the file. FPS
	/// holds the MitigationMode flag, not a frame count.
	/// </summary>
	public void SaveOptionSettings()
	{
		if (saveFileOptionSettings == null)
		{
			saveFileOptionSettings = new SaveiFileOptionModel();
		}
		saveFileOptionSettings.SoundEnabled = Convert.ToInt32(SoundManager.GetInstance().SoundEnabled);
		saveFileOptionSettings.PushNotice = Convert.ToInt32(PlayerInfoManager.GetInstance().OnPushNotice);
		saveFileOptionSettings.EffectEnabled = Convert.ToInt32(NewGameManager.GetInstance().EffectEnabled);
		saveFileOptionSettings.FPS = Convert.ToInt32(NewGameManager.GetInstance().MitigationMode);
		NewGameManager.GetInstance().FPSChange(NewGameManager.GetInstance().MitigationMode);
		SerializeHelper.n_Save(saveFileOptionSettings, SaveFileOptionName);
	}

	public bool FriendCodeSaveExists()
	{
		return FileManager.Exists(SaveFileFriendCodeName);
	}

	/// <summary>
	/// Leaves the current model untouched when the file is absent.
	/// </summary>
	public void SaveFileFriendCodeLoad()
	{
		if (FileManager.Exists(SaveFileFriendCodeName))
		{
			SerializeHelper.n_Load(out saveFileFriendCodeInfo, SaveFileFriendCodeName);
		}
	}

	public void SaveFileTypeLoad()
	{
		if (FileManager.Exists(SaveFileTypeName))
		{
			SerializeHelper.n_Load(out saveFileTypeInfo, SaveFileTypeName);
		}
	}

	/// <summary>
	/// Returns the account model without storing it in saveFile, or null when no file exists.
	/// </summary>
	public SaveFileDataStatusModel SaveFileLoad()
	{
		SaveFileDataStatusModel saveFileData = null;
		if (FileManager.ExistsChiper(SaveFileName))
		{
			SerializeHelper.Load_Default(out saveFileData, SaveFileName);
			return saveFileData;
		}
		return saveFileData;
	}

	/// <summary>
	/// Reads the active slot's player info. A read that throws is swallowed and treated like a
	/// missing file, which leaves the field null. When data is found, the team number, trial info
	/// and sort info are handed back to their managers.
	/// </summary>
	public void SaveFilePlayerInfoLoad()
	{
		SaveFilePlayerInfoDataStatusModel saveFileData = null;
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFilePlayerInfo, SaveFileType.None)))
		{
			try
			{
				SerializeHelper.Load(out saveFileData, GetSaveFileName(SaveFilePlayerInfo, SaveFileType.None));
			}
			catch
			{
			}
		}
		saveFilePlayerInfo = saveFileData;
		if (saveFilePlayerInfo != null)
		{
			PlayerInfoManager.GetInstance().SetNowSelectUnitNumber(saveFilePlayerInfo.SelectUnitNumber);
			TrialManager.GetInstance().SetSaveInfo(saveFilePlayerInfo.TrialInfo);
			BoxManager.GetInstance().SetSaveInfo(saveFilePlayerInfo.SortInfo);
		}
	}

	/// <summary>
	/// Makes up to three reads of the active slot's file and stops at the first non-null result.
	/// After three nulls, or with no file, the field becomes null. Exceptions are not caught here,
	/// so they reach C_SaveFileAllLoad.
	/// </summary>
	public void SaveFileEncryptionLoad()
	{
		SaveFileEncryptionCheck saveFileData = null;
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileEncryptionCheckName, SaveFileType.None)))
		{
			for (int i = 0; i < 3; i++)
			{
				SerializeHelper.Load(out saveFileData, GetSaveFileName(SaveFileEncryptionCheckName, SaveFileType.None));
				if (saveFileData != null)
				{
					break;
				}
			}
		}
		saveFileEncryptionInfo = saveFileData;
	}

	/// <summary>
	/// Uses the same three-try read, but swallows any exception and leaves the field null, so a
	/// failing graphic-version read does not make C_SaveFileAllLoad return false.
	/// </summary>
	public void SaveFileGraphicVersionLoad()
	{
		SaveFileGraphicVersionStatusModel saveFileData = null;
		try
		{
			if (FileManager.ExistsChiper(GetSaveFileName(SaveFileGraphicVersion, SaveFileType.None)))
			{
				for (int i = 0; i < 3; i++)
				{
					SerializeHelper.Load(out saveFileData, GetSaveFileName(SaveFileGraphicVersion, SaveFileType.None));
					if (saveFileData != null)
					{
						break;
					}
				}
			}
		}
		catch
		{
		}
		saveFileGraphicVersion = saveFileData;
	}

	/// <summary>
	/// Loads the first and second return models, each with the three-try rule. A missing file sets
	/// its own field to null, independent of the other.
	/// </summary>
	public void SaveFileReturnInfoLoad()
	{
		ReturnSaveModel1 saveFileData = null;
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo1, SaveFileType.None)))
		{
			for (int i = 0; i < 3; i++)
			{
				SerializeHelper.Load(out saveFileData, GetSaveFileName(SaveFileReturnInfo1, SaveFileType.None));
				if (saveFileData != null)
				{
					break;
				}
			}
		}
		saveFileReturnInfo1 = saveFileData;
		ReturnSaveModel2 saveFileData2 = null;
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo2, SaveFileType.None)))
		{
			for (int i = 0; i < 3; i++)
			{
				SerializeHelper.Load(out saveFileData2, GetSaveFileName(SaveFileReturnInfo2, SaveFileType.None));
				if (saveFileData2 != null)
				{
					break;
				}
			}
		}
		saveFileReturnInfo2 = saveFileData2;
	}

	/// <summary>
	/// Loads the third return model with the same three-try rule and the same null-on-missing
	/// result.
	/// </summary>
	public void SaveFileReturnInfoLoad3()
	{
		ReturnSaveModel3 saveFileData = null;
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo3, SaveFileType.None)))
		{
			for (int i = 0; i < 3; i++)
			{
				SerializeHelper.Load(out saveFileData, GetSaveFileName(SaveFileReturnInfo3, SaveFileType.None));
				if (saveFileData != null)
				{
					break;
				}
			}
		}
		saveFileReturnInfo3 = saveFileData;
	}

	/// <summary>
	/// True when the third return model's file exists in the active slot.
	/// </summary>
	public bool ExistLoginBonusSaveFile()
	{
		return FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo3, SaveFileType.None));
	}

	public void SaveTutorialProgress()
	{
		if (saveFileTutorialInfo != null)
		{
			SerializeHelper.n_Save(saveFileTutorialInfo, SaveFileName_TutorialProgress);
		}
	}

	/// <summary>
	/// Replaces the in-memory model with whatever was read, null included, and returns its
	/// progress. It returns 0 when there is no file or the read gives null.
	/// </summary>
	public int LoadTutorialProgressFromSave()
	{
		SaveFileTutorialProgressModel saveFileData = null;
		if (FileManager.Exists(SaveFileName_TutorialProgress))
		{
			SerializeHelper.n_Load(out saveFileData, SaveFileName_TutorialProgress);
			saveFileTutorialInfo = saveFileData;
			return (saveFileData != null) ? saveFileData.TutorialProgress : 0;
		}
		return 0;
	}

	/// <summary>
	/// Applies saved options to the sound, push-notice and game managers. Convert.ToBoolean turns
	/// the int flags back into bools, so any nonzero value means on.
	/// </summary>
	public void LoadOptionSettingsSaveFile()
	{
		SaveiFileOptionModel saveFileData = null;
		if (FileManager.Exists(SaveFileOptionName))
		{
			// A file that reads as null falls through to the defaults below.
			SerializeHelper.n_Load(out saveFileData, SaveFileOptionName);
		}
		if (saveFileData != null)
		{
			SoundManager.GetInstance().SetSoundEnable(saveFileData.SoundEnabled);
			PlayerInfoManager.GetInstance().OnPushNotice = Convert.ToBoolean(saveFileData.PushNotice);
			NewGameManager.GetInstance().EffectEnabled = Convert.ToBoolean(saveFileData.EffectEnabled);
			NewGameManager.GetInstance().MitigationMode = Convert.ToBoolean(saveFileData.FPS);
			NewGameManager.GetInstance().FPSChange(NewGameManager.GetInstance().MitigationMode);
		}
		else
		{
			// Defaults when no option file exists or it reads as null: sound, push notices and effects on, and the
			// reduced frame-rate mode off.
			SoundManager.GetInstance().SetSoundEnable(1);
			PlayerInfoManager.GetInstance().OnPushNotice = true;
			NewGameManager.GetInstance().EffectEnabled = true;
			NewGameManager.GetInstance().FPSChange(false);
		}
	}

	/// <summary>
	/// Removes the first and second return files from both slots, whichever slot is active. The
	/// in-memory models are left as they are.
	/// </summary>
	public void SaveFileReturnInfoDelete()
	{
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo1, SaveFileType.One)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo1, SaveFileType.One));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo2, SaveFileType.One)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo2, SaveFileType.One));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo1, SaveFileType.Two)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo1, SaveFileType.Two));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo2, SaveFileType.Two)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo2, SaveFileType.Two));
		}
	}

	/// <summary>
	/// Removes the third return file from both slots. The in-memory model is kept.
	/// </summary>
	public void SaveFileReturnInfo3Delete()
	{
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo3, SaveFileType.One)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo3, SaveFileType.One));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo3, SaveFileType.Two)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo3, SaveFileType.Two));
		}
	}

	public bool PurchaseFileExists()
	{
		return FileManager.Exists("purchased.xml");
	}

	/// <summary>
	/// Checks the account file, whose name has no prefix, so the result does not depend on the
	/// slot.
	/// </summary>
	public bool SaveFileExists()
	{
		return FileManager.ExistsChiper(SaveFileName);
	}

	/// <summary>
	/// Uses the presence of the second return file in the active slot as the test.
	/// </summary>
	public bool SaveFileReturnInfoExists()
	{
		return FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo2, SaveFileType.None));
	}

	/// <summary>
	/// Removes the account file, the active slot's player file, the friend-code, tutorial and
	/// encryption-check files, and then calls Finish synchronously. In-memory models are not
	/// cleared.
	/// </summary>
	public void SaveFileDelete(Handler Finish)
	{
		if (FileManager.ExistsChiper(SaveFileName))
		{
			FileManager.DeleteChiper(SaveFileName);
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFilePlayerInfo, SaveFileType.None)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFilePlayerInfo, SaveFileType.None));
		}
		if (FileManager.Exists(SaveFileFriendCodeName))
		{
			FileManager.Delete(SaveFileFriendCodeName);
		}
		if (FileManager.Exists(SaveFileName_TutorialProgress))
		{
			FileManager.Delete(SaveFileName_TutorialProgress);
		}
		if (FileManager.Exists(SaveFileEncryptionCheckName))
		{
			FileManager.Delete(SaveFileEncryptionCheckName);
		}
		Finish();
	}

	public void PurchaseFileDelete(Handler Finish)
	{
		if (FileManager.Exists("purchased.xml"))
		{
			FileManager.Delete("purchased.xml");
		}
		Finish();
	}

	public bool SaveFileProvUUIDExists()
	{
		return FileManager.Exists(SaveFileProvUUIDName);
	}

	public void SaveFileProvUUIDLoad()
	{
		if (FileManager.Exists(SaveFileProvUUIDName))
		{
			SerializeHelper.n_Load(out saveFileProvUUIDInfo, SaveFileProvUUIDName);
		}
	}

	public void SaveFileProvUUIDDelete(Handler Finish)
	{
		if (FileManager.Exists(SaveFileProvUUIDName))
		{
			FileManager.Delete(SaveFileProvUUIDName);
		}
		Finish();
	}

	/// <summary>
	/// A stored ID of 0 means nothing to compare, so the check passes. Otherwise the IDs must
	/// match: with stored 1234, a UserID of 1234 gives true and 5678 gives false.
	/// </summary>
	public bool C_SaveFileLoadSuccessCheck(int UserID)
	{
		int encryptionInfo = GetEncryptionInfo();
		if (encryptionInfo == 0)
		{
			return true;
		}
		if (UserID == encryptionInfo)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Loads in a fixed order. If any call throws, the remaining loads are skipped, models loaded
	/// earlier stay set, and false is returned.
	/// </summary>
	public bool C_SaveFileAllLoad()
	{
		try
		{
			SaveFileEncryptionLoad();
			SaveFileGraphicVersionLoad();
			SaveFilePlayerInfoLoad();
			SaveFileReturnInfoLoad();
			SaveFileReturnInfoLoad3();
		}
		catch
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Nulls every slot-based model, then deletes their files in both slots. Account, option and
	/// other fixed-name files are left untouched.
	/// </summary>
	public void C_SaveFileAllDateClear()
	{
		saveFileGraphicVersion = null;
		saveFilePlayerInfo = null;
		saveFileReturnInfo1 = null;
		saveFileReturnInfo2 = null;
		saveFileReturnInfo3 = null;
		saveFileEncryptionInfo = null;
		C_SaveFileDelete_All();
	}

	/// <summary>
	/// Returns the slot actually written. This method does not change the stored type, so the
	/// active slot switches only if the caller later sets it.
	/// </summary>
	public SaveFileType C_SaveFileAllSave(bool NameChange)
	{
		SaveFileType saveFileType = GetSaveFileType();
		if (NameChange)
		{
			// NameChange picks the other slot. For example, with active One the files go to Two
			// with the "Two_" prefix, and with active Two they go to One.
			saveFileType = ((saveFileType != SaveFileType.One) ? SaveFileType.One : SaveFileType.Two);
		}
		// Models that are null are skipped, so their file in the target slot keeps whatever it
		// held before.
		if (saveFileGraphicVersion != null)
		{
			SaveFileGraphicAssetVersionSave(saveFileType);
		}
		if (saveFilePlayerInfo != null)
		{
			SaveFilePlayerInfoSave(saveFileType);
		}
		if (saveFileReturnInfo1 != null)
		{
			SaveFileReturnInfo1Save(saveFileType);
		}
		if (saveFileReturnInfo2 != null)
		{
			SaveFileReturnInfo2Save(saveFileType);
		}
		if (saveFileReturnInfo3 != null)
		{
			SaveFileReturnInfo3Save(saveFileType);
		}
		if (saveFileEncryptionInfo != null)
		{
			SaveFileEncryptionSave(saveFileType);
		}
		return saveFileType;
	}

	/// <summary>
	/// Deletes the slot-based files of the inactive slot, the same slot C_SaveFileAllSave(true)
	/// would write. With active One, this removes the Two_ files.
	/// </summary>
	public void C_SaveFileDelete()
	{
		SaveFileType saveFileType = GetSaveFileType();
		saveFileType = ((saveFileType != SaveFileType.One) ? SaveFileType.One : SaveFileType.Two);
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFilePlayerInfo, saveFileType)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFilePlayerInfo, saveFileType));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo1, saveFileType)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo1, saveFileType));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo2, saveFileType)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo2, saveFileType));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo3, saveFileType)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo3, saveFileType));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileGraphicVersion, saveFileType)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileGraphicVersion, saveFileType));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileEncryptionCheckName, saveFileType)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileEncryptionCheckName, saveFileType));
		}
	}

	/// <summary>
	/// i runs over 1 and 2, covering One and Two explicitly. None is never passed, because
	/// GetSaveFileName would turn it into the active slot.
	/// </summary>
	public void C_SaveFileDelete_All()
	{
		for (int i = 1; i <= 2; i++)
		{
			if (FileManager.ExistsChiper(GetSaveFileName(SaveFilePlayerInfo, (SaveFileType)i)))
			{
				FileManager.DeleteChiper(GetSaveFileName(SaveFilePlayerInfo, (SaveFileType)i));
			}
			if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo1, (SaveFileType)i)))
			{
				FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo1, (SaveFileType)i));
			}
			if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo2, (SaveFileType)i)))
			{
				FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo2, (SaveFileType)i));
			}
			if (FileManager.ExistsChiper(GetSaveFileName(SaveFileReturnInfo3, (SaveFileType)i)))
			{
				FileManager.DeleteChiper(GetSaveFileName(SaveFileReturnInfo3, (SaveFileType)i));
			}
			if (FileManager.ExistsChiper(GetSaveFileName(SaveFileGraphicVersion, (SaveFileType)i)))
			{
				FileManager.DeleteChiper(GetSaveFileName(SaveFileGraphicVersion, (SaveFileType)i));
			}
			if (FileManager.ExistsChiper(GetSaveFileName(SaveFileEncryptionCheckName, (SaveFileType)i)))
			{
				FileManager.DeleteChiper(GetSaveFileName(SaveFileEncryptionCheckName, (SaveFileType)i));
			}
		}
	}

	/// <summary>
	/// Removes the graphic-version file from both slots. The in-memory model is kept.
	/// </summary>
	public void DeleteGraphicVersionSaveFile()
	{
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileGraphicVersion, SaveFileType.One)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileGraphicVersion, SaveFileType.One));
		}
		if (FileManager.ExistsChiper(GetSaveFileName(SaveFileGraphicVersion, SaveFileType.Two)))
		{
			FileManager.DeleteChiper(GetSaveFileName(SaveFileGraphicVersion, SaveFileType.Two));
		}
	}

	/// <summary>
	/// Flattens the collection into parallel arrays and writes them. For example, two entries give
	/// Types [t0, t1], FileNames [f0, f1] and Length 2.
	/// </summary>
	public void SaveDownloadAssets(DownloadAssetCollection[] collection)
	{
		if (saveFileDownloadAssetsData == null)
		{
			saveFileDownloadAssetsData = new SaveFileDLAssets();
		}
		int num = collection.Length;
		int[] array = new int[num];
		string[] array2 = new string[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = collection[i].FileType;
			array2[i] = collection[i].FilePathName;
		}
		saveFileDownloadAssetsData.Types = array;
		saveFileDownloadAssetsData.FileNames = array2;
		saveFileDownloadAssetsData.Length = num;
		SerializeHelper.n_Save(saveFileDownloadAssetsData, SaveFileNameDLAssets);
	}

	/// <summary>
	/// Rebuilds the collection by pairing Types[i] with FileNames[i] for i below Length, and also
	/// replaces the cached model. Returns null when there is no file.
	/// </summary>
	public DownloadAssetCollection[] LoadDownloadAssets()
	{
		SaveFileDLAssets saveFileData = null;
		if (FileManager.Exists(SaveFileNameDLAssets))
		{
			SerializeHelper.n_Load(out saveFileData, SaveFileNameDLAssets);
			saveFileDownloadAssetsData = saveFileData;
			DownloadAssetCollection[] array = new DownloadAssetCollection[saveFileData.Length];
			for (int i = 0; i < saveFileData.Length; i++)
			{
				array[i] = new DownloadAssetCollection(saveFileData.Types[i], saveFileData.FileNames[i]);
			}
			return array;
		}
		return null;
	}

	/// <summary>
	/// Reads the file afresh only for its count, without updating the cached model. Returns 0 when
	/// there is no file.
	/// </summary>
	public int GetLoadDownloadAssetsLength()
	{
		SaveFileDLAssets saveFileData = null;
		if (FileManager.Exists(SaveFileNameDLAssets))
		{
			SerializeHelper.n_Load(out saveFileData, SaveFileNameDLAssets);
			return saveFileData.Length;
		}
		return 0;
	}

	public void DeleteDownloadAssetsSave()
	{
		if (FileManager.Exists(SaveFileNameDLAssets))
		{
			FileManager.Delete(SaveFileNameDLAssets);
		}
	}
}
