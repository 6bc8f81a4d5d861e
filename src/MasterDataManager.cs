/*
 * Keeps the game's master tables in one MasterClass and decides, for each table set, whether it
 * must be downloaded or can be read from local storage. The fixed set and the daily set each have
 * an update flag and an exist flag, which DataBaseLoadCheck fills from the server. The expected
 * order is DataBaseLoadCheck, then DataBaseDecrypt to read the stored bytes, then
 * DataBaseNoUpdateLoad to unpack them, then StartDataBaseLoad for any set still flagged.
 * MessagePack serializes the tables in both directions through APIManager's byte storage, and the
 * remaining methods hand out or release single tables.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MasterDataManager : AbstractManager<MasterDataManager> {
	/// <summary>
	/// Compile-time constant, so GetMasterMsgFlg always returns true.
	/// </summary>
	const bool MasterMsgFlg = true;
	/// <summary>
	/// Created in Awake and never reassigned in this class, so the null checks below matter only
	/// before Awake.
	/// </summary>
	private DownloadGetDataBaseReceived.MasterClass MasterData;
	
	//データベースの状況管理用
	private bool databaseupdate;		//データベース更新の必要性
	private bool databaseexist;			//データベースの存在
	private bool databasedailyupdate;	//データベース更新の必要性
	private bool databasedailyexist;	//データベースの存在
	/// <summary>
	/// Raw bytes read by DataBaseDecrypt, held only until DataBaseNoUpdateLoad unpacks them and
	/// sets the field back to null.
	/// </summary>
	private byte[] OneTimeLoadDataBase;
	private byte[] OneTimeLoadDataBaseDaily;
	
	public MasterDataManager()
		: base()
	{

	}

	public bool GetMasterMsgFlg
	{
		get
		{
			return MasterMsgFlg;
		}
	}

	public bool DataBaseUpdateServer
	{
		get
		{
			// True when at least one set needs a download.
			return (databaseupdate || databasedailyupdate);
		}
	}

	public bool DataBaseUpdateLocal
	{
		get
		{
			// A set can be loaded locally when it exists and needs no update, and either set is
			// enough. For example, a fixed set that is present and current, with a daily set that
			// needs an update, gives true.
			bool mainLocal = !databaseupdate && databaseexist;
			bool dailyLocal = !databasedailyupdate && databasedailyexist;
			return (mainLocal || dailyLocal);
		}
	}
	
	void Awake()
	{
		//メモリ確保
		MasterData				= new DownloadGetDataBaseReceived.MasterClass();
		// Both sets start as needing an update and absent, until the server check says otherwise.
		databaseupdate			= true;
		databaseexist			= false;
		databasedailyupdate		= true;
		databasedailyexist		= false;
	}

	/// <summary>
	/// Returns 0, 1 or 2, counting one for each flagged set.
	/// </summary>
	public int GetUpdateDBCount()
	{
		int counter = 0;
		if(databaseupdate)
		{
			counter++;
		}
		if(databasedailyupdate)
		{
			counter++;
		}
		return counter;
	}
	
	/// <summary>
	/// データベース更新か確認するコルーチン
	/// </summary>
	public void DataBaseLoadCheck(Handler Finish)
	{
		StartCoroutine(DataBaseLoadCheckCoroutine(Finish));
	}
	private IEnumerator DataBaseLoadCheckCoroutine(Handler Finish)
	{
		bool loop = true;

		int errorNum = 0;
		// Retries until the check succeeds. The value chosen in the error dialog is ignored, so
		// every answer leads to another attempt.
		while(true)
		{
			loop = true;
			errorNum = 0;
			DownloadGetDataBasePost post = new DownloadGetDataBasePost();
			// A new post object is built on each attempt, and each one passes 1 as the
			// realtime-download-disable value.
			post.SetRealtimeDownloadDisable(1);
			APIManager.GetInstance().DownLoadDataBaseCheck(
				(bool fixedMasterUpdate, bool fixedMasterExist, bool freqMasterUpdate, bool freqMasterExist)=>
				{
					databaseupdate = fixedMasterUpdate;
					databaseexist = fixedMasterExist;
					databasedailyupdate = freqMasterUpdate;
					databasedailyexist = freqMasterExist;
					loop = false;
				},
				(int e)=>
				{
					errorNum = e;
					loop = false;
				},
				post
				);
			while(loop)
			{
				yield return 0;
			}
			if(errorNum == 0)
			{
				break;
			}
			bool parse_b = true;
			DialogMessageManager.GetInstance().ErrorCheck(
				errorNum,
				(ErrorExecute x)=>
				{
					parse_b = false;
				}
				);
			while(parse_b)
			{
				yield return 0;
			}
			// Reopens the connection window before the next attempt.
			SimpleWindowManager.GetInstance().SimpleWindowOpen(0, "通信中", true);
		}
		Finish();
	}
	
	/// <summary>
	/// マスターデータをMessagePack形式に変換しAPIManagerへ渡す
	/// </summary>
	/// <param name="parse_type">0:固定テーブル 1:日替わりテーブル</param>
	public int DataBaseEncrypt(int parse_type)
	{
		// A parse_type other than 0 or 1 does nothing, and the return value is always 0.
		if(parse_type == 0)
		{
			DataBaseEncrypt_MessagePack();
		}
		else if(parse_type == 1)
		{
			DataBaseEncryptDaily_MessagePack();
		}
		return 0;
	}

	public void DataBaseEncrypt_MessagePack()
	{
		MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
		// Serializes the current fixed tables and hands the bytes to APIManager for storage; the
		// daily method below does the same for the daily tables.
		byte[] seri_model = packer.Pack(MasterData.GetMasterModel());

		APIManager.GetInstance().SetDataBaseForByte(seri_model);
	}

	public void DataBaseEncryptDaily_MessagePack()
	{
		MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
		byte[] seri_model = packer.Pack(MasterData.GetMasterModelDaily());

		APIManager.GetInstance().SetDataBaseForByteDaily(seri_model);
	}
	
	/// <summary>
	///  復号化
	/// MessagePack
	/// </summary>
	public bool DataBaseDecrypt_MessagePack(byte[] data)
	{
		DownloadGetDataBaseReceived.MasterModel DB_MasterModel = null;

		MsgPack.ObjectPacker unpacker = new MsgPack.ObjectPacker();
		// For a malformed buffer the exception is logged and false is returned, leaving the
		// current tables unchanged.
		try
		{
			DB_MasterModel = unpacker.Unpack<DownloadGetDataBaseReceived.MasterModel>(data);
		}
		catch(Exception e)
		{
			Debug.Log("アンパックエラー:" + e.Message);
			return false;
		}
		MasterData.SetMasterModel(DB_MasterModel);
		return true;
	}

	public bool DataBaseDecryptDaily_MessagePack(byte[] data)
	{
		DownloadGetDataBaseReceived.MasterModelDaily DB_MasterModelDaily = null;

		MsgPack.ObjectPacker unpacker = new MsgPack.ObjectPacker();
		try
		{
			DB_MasterModelDaily = unpacker.Unpack<DownloadGetDataBaseReceived.MasterModelDaily>(data);
		}
		catch(Exception e)
		{
			Debug.Log("アンパックエラー:" + e.Message);
			return false;
		}

		MasterData.SetMasterModelDaily(DB_MasterModelDaily);
		return true;
	}

	/// <summary>
	/// 保存済みのMessagePackデータを読み込む
	/// </summary>
	public void DataBaseDecrypt()
	{
		// Reads only the sets that exist locally; the other buffer keeps its earlier value, which
		// is null unless it was set before.
		if(databaseexist)
		{
			OneTimeLoadDataBase = APIManager.GetInstance().GetDataBaseForByte();
		}
		if(databasedailyexist)
		{
			OneTimeLoadDataBaseDaily = APIManager.GetInstance().GetDataBaseDailyForByte();
		}
	}
	
	
	/// <summary>
	/// アンパックだけする
	/// </summary>
	public void DataBaseNoUpdateLoad(Handler Finish)
	{
		StartCoroutine(DataBaseNoUpdateLoadCoroutine(Finish));
	}
	private IEnumerator DataBaseNoUpdateLoadCoroutine(Handler Finish)
	{
		//変更なし
		//ゲームマスターデータ
		if(!databaseupdate)
		{
			//アンパック
			if(!DataBaseDecrypt_MessagePack(OneTimeLoadDataBase))
			{
				// A failed unpack marks the set as needing an update again, so StartDataBaseLoad
				// downloads it. DataBaseDecrypt must run first, or the buffer is still null.
				databaseupdate = true;
				Debug.Log("アンパックミス");
			}
			// The buffer is dropped and a collection is requested whether the unpack succeeded or
			// not.
			OneTimeLoadDataBase = null;
			//メモリクリア要求
			GC.Collect();
		}
		//変更なし
		//日替わりマスターデータ
		if(!databasedailyupdate)
		{
			//アンパック
			if(!DataBaseDecryptDaily_MessagePack(OneTimeLoadDataBaseDaily))
			{
				databasedailyupdate = true;
			}
			OneTimeLoadDataBaseDaily = null;
			//メモリクリア要求
			GC.Collect();
		}
		// Yields one frame before Finish, so Finish never runs inside the call that started the
		// coroutine.
		yield return 0;
		Finish();
	}
	
	#region サーバ通信関係
	/// <summary>
	/// データベースをサーバーから取得する
	/// </summary>
	/// <param name="Finish">完了時に呼び出されるコールバック</param>
	/// <param name="Error">エラー時のコールバック</param>
	/// <param name="bar">データベース初期化バー</param>
	public void StartDataBaseLoad(Handler Finish, HandlerINT Error, DLDialogController bar)
	{
		StartCoroutine(StartDataBaseLoadCoroutine(Finish, Error, bar));
	}
	private IEnumerator StartDataBaseLoadCoroutine(Handler Finish, HandlerINT Error, DLDialogController bar)
	{
		//固定テーブル
		if(databaseupdate)		//ゲームデータ
		{
			// Downloads the fixed set into MasterData and reports progress on bar. On error, Error
			// receives the code and Finish is never called.
			bool data_down_loop = true;//データベースロードループ
			int error = 0;
			APIManager.GetInstance().DownloadGetDataBase(
				()=>
				{
					data_down_loop = false;
				},
				(int e)=>
				{
					error = e;
					data_down_loop = false;
				},
				bar,
				MasterData
				);
			while(data_down_loop)
			{
				yield return 0;
			}
			if(error != 0)
			{
				Error(error);
				yield break;
			}
			else
			{
				// The flag is cleared only after a successful download.
				databaseupdate = false;
			}
			// Advances the progress bar once the fixed set is done.
			bar.UpdateCount(1, 0);
		}
		
		//日替わりテーブル
		if(databasedailyupdate)
		{
			bool data_down_loop = true;//データベースロードループ
			int error = 0;
			// Does the same for the daily set. A failure here ends the coroutine after the fixed
			// set may already have been stored.
			APIManager.GetInstance().DownloadGetDataBaseDaily(
				()=>
				{
					data_down_loop = false;
				},
				(int e)=>
				{
					error = e;
					data_down_loop = false;
				},
				bar,
				MasterData
				);
			while(data_down_loop)
			{
				yield return 0;
			}
			if(error != 0)
			{
				Error(error);
				yield break;
			}
		}
		// Reached only when every needed download succeeded, or when none was needed.
		bar.FinishCount();
		Finish();
	}
	#endregion
	
	#region マスターデータ(固定)
	// マスターデータが確保されているか
	public bool PlayerMonsterDataIsThere()
	{
		// Always true after Awake, since this class never sets MasterData to null.
		return (MasterData != null);
	}

	//MainQuestChapter
	public MainQuestChapterMasters[] GetQuestChapterMasters()
	{
		return MasterData.MainQuestChapterMaster;
	}
	/// <summary>
	/// Each release method only forwards to MasterClass, which decides what is freed.
	/// </summary>
	public void QuestChapterMastersRelease()
	{
		MasterData.MainQuestChapterMasterRelease();
	}
	public MainQuestWorldMasters[] GetQuestWorldMasters()
	{
		return MasterData.MainQuestWorldMaster;
	}
	public void QuestWorldMastersRelease()
	{
		MasterData.MainQuestWorldMasterRelease();
	}
	public MainQuestAreaMasters[] GetQuestAreaMasters()
	{
		return MasterData.MainQuestAreaMaster;
	}
	public void QuestAreaMastersRelease()
	{
		MasterData.MainQuestAreaMasterRelease();
	}
	public MainQuestStageMasters[] GetQuestStageMasters()
	{
		return MasterData.MainQuestStageMaster;
	}
	public void QuestStageMastersRelease()
	{
		MasterData.MainQuestStageMasterRelease();
	}
	public MainQuestWaveMasters[] GetQuestWaveMasters()
	{
		return MasterData.MainQuestWaveMaster;
	}
	public void QuestWaveMastersRelease()
	{
		MasterData.MainQuestWaveMasterRelease();
	}

	public DirectiveMasters[] GetDirectiveMasters()
	{
		return MasterData.DirectiveMaster;
	}
	public void DirectiveMastersRelease()
	{
		MasterData.DirectiveMasterRelease();
	}

	//Rod
	public RodMasters[] GetRodMasters()
	{
		return MasterData.RodMaster;
	}
	public void RodMastersRelease()
	{
		MasterData.RodMasterRelease();
	}

	//Trial
	public TrialMasters[] GetTrialMasters()
	{
		return MasterData.TrialMaster;
	}

	//RodSeries
	public RodSeriesMasters[] GetRodSeriesMaster()
	{
		return MasterData.RodSeriesMaster;
	}
	public void RodSeriesMasterRelease()
	{
		MasterData.RodSeriesRelease();
	}

	//RodMaterial
	public RodMaterialMasters[] GetRodMaterialMasterData()
	{
		return MasterData.RodMaterialMaster;
	}

	//Rod
	public RodMasters[] GetRodMasterData()
	{
		// Returns the same array as GetRodMasters.
		return MasterData.RodMaster;
	}

	//UnitMaster
	public UnitMasters[] GetUnitMasterData()
	{
		// Unlike most getters here, these return null instead of throwing when MasterData is
		// missing.
		return (MasterData != null) ? MasterData.UnitMaster : null;
	}
	public void UnitMasterDataRelease()
	{
		if(MasterData != null)
		{
			MasterData.UnitMasterRelease();
		}
	}

	// master
	public UnitEnhanceCostMasters[] GetMonsterEXPTable()
	{
		return (MasterData != null) ? MasterData.UnitEnhanceCostMaster : null;
	}
	public RankCalculateMasters[] GetRankCalculateMaster()
	{
		return (MasterData != null) ? MasterData.RankCaluculateMaster : null;
	}

	public ConstantMasters GetConstantMasters()
	{
		// Returns the first entry whose OperationModeType is 1, or null if there is none.
		for(int i=0; i < MasterData.ConstantMaster.Length; i++)
		{
			if(MasterData.ConstantMaster[i].OperationModeType == 1)
			{
				return MasterData.ConstantMaster[i];
			}
		}
		return null;
	}

	public RodFeverSkillMasters[] GetRodFeverSkillMasters()
	{
		return MasterData.RodFeverSkillMaster;
	}

	public RodLeaderSkillMasters[] GetRodLeaderSkillMasters()
	{
		return MasterData.RodLeaderSkillMaster;
	}

	public RodTimeBonusMasters[] GetRodTimeBonusMasters()
	{
		return MasterData.RodTimeBonusMaster;
	}

	public RodTimeBonusGroupMasters[] GetRodTimeBonusGroupMasters()
	{
		return MasterData.RodTimeBonusGroupMaster;
	}

	public ActiveSkillMasters[] GetActiveSkillMasters()
	{
		return MasterData.ActiveSkillMaster;
	}

	public PassiveSkillMasters[] GetPassiveSkillMasters()
	{
		return MasterData.PassiveSkillMaster;
	}

	/// <summary>
	/// Returns the same array as GetRodLeaderSkillMasters.
	/// </summary>
	public RodLeaderSkillMasters[] GetUnitLeaderSkillMasters()
	{
		return MasterData.RodLeaderSkillMaster;
	}
	
	public SoulSkillMasters[] GetSoulSkillMasters()
	{
		return MasterData.SoulSkillMaster;
	}
	
	public EnemyActiveSkillMasters[] GetEnemyActiveSkillMasters()
	{
		return MasterData.EnemyActiveSkillMaster;
	}

	public AssetPassMasters[] GetAssetPassMasters()
	{
		return MasterData.AssetPassMaster;
	}

	public NgWordMasters[] GetNGWordMasters()
	{
		return MasterData.NgWordMaster;
	}

	public TipsMasters[] GetTipsMasters()
	{
		return MasterData.TipsMaster;
	}
	#endregion
}
