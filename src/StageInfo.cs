/*
 * Holds one quest panel's stage: identifiers and name given at construction, a master record that
 * most properties read straight through, clear and open flags, three mission-clear flags and a
 * wave table. Callers set the flags, then SetClearType derives the displayed clear state from
 * them. SetFirstClearMission compares new mission results with the stored flags, so it must run
 * before SetMissionFlg stores the new ones.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// クエストパネル1枚ごとの情報
/// </summary>
public class StageInfo
{
	/// <summary>
	/// ステージマスターID
	/// </summary>
	public int StageMasterID;
	/// <summary>
	/// ステージ番号（StageMasterIDとは異なる）
	/// </summary>
	public int StageNumber;
	/// <summary>
	/// ステージ順
	/// </summary>
	public int TarghtSectionNumber;
	/// <summary>
	/// ステージ名
	/// </summary>
	public string StageName;

	/// <summary>
	/// Every mission, color and stamina property reads from this, so it must be non-null before any
	/// of them is used.
	/// </summary>
	public BaseStageMasters Master;

	public bool ClearFlg;
	public bool OpenFlg;
	public QuestManager.WorldClearType ClearType;
	private bool mission1Clear;
	private bool mission2Clear;
	private bool mission3Clear;
	public int AreaMasterID { get { return Master.QuestAreaMastersId; } }
	public int Mission1ID { get {return Master.FirstDirectiveDirectiveMastersId; } }
	public int Mission1ItemID { get {return Master.FirstDirectiveMastersId; } }
	public int Mission1ItemTypeID { get {return Master.FirstDirectiveItemCategoryTypeMastersId; } }
	public bool Mission1Clear { get {return mission1Clear; } }
	public int Mission1Value { get {return Master.FirstDirectiveRewardValue; } }
	public bool Mission1FirstClear { get;private set; }
	public int Mission2ID { get {return Master.SecondDirectiveDirectiveMastersId; } }
	public int Mission2ItemID { get {return Master.SecondDirectiveMastersId; } }
	public int Mission2ItemTypeID { get {return Master.SecondDirectiveItemCategoryTypeMastersId; } }
	public bool Mission2Clear { get {return mission2Clear; } }
	public int Mission2Value { get {return Master.SecondDirectiveRewardValue; } }
	public bool Mission2FirstClear { get ;private set;}
	public int Mission3ID { get {return Master.ThirdDirectiveDirectiveMastersId; } }
	public int Mission3ItemID { get {return Master.ThirdDirectiveMastersId; } }
	public int Mission3ItemTypeID { get {return Master.ThirdDirectiveItemcategoryMastersId; } }
	public bool Mission3Clear { get {return mission3Clear; } }
	public int Mission3Value { get {return Master.ThirdDirectiveRewardValue; } }
	public bool Mission3FirstClear { get ;private set;}
	/// <summary>
	/// A color counts as used only when its flag is exactly 1.
	/// </summary>
	public bool UseColorTypeFire { get {return Master.PanelTypeMastersId01UseFlag==1 ; } }
	public bool UseColorTypeWater { get {return Master.PanelTypeMastersId02UseFlag==1 ; } }
	public bool UseColorTypeLeaf { get {return Master.PanelTypeMastersId03UseFlag==1 ; } }
	public bool UseColorTypeShine { get {return Master.PanelTypeMastersId04UseFlag==1 ; } }
	public bool UseColorTypeDark { get {return Master.PanelTypeMastersId05UseFlag==1 ; } }
	public int UseStaminaCount { get {return Master.SpendStamina; } }
	/// <summary>
	/// Equals the largest waveIndex accepted by AddWaveInfo, and is 0 until a wave is added.
	/// </summary>
	public int BattleCount { get {return MaxWaveIndex; } }
	private int stageTypeID;
	public int StageTypeID { get {return stageTypeID;} }
	private int MaxWaveIndex;

	public Dictionary<int,WaveInfo> WaveDict;

	/// <summary>
	/// WaveDict starts empty and both flags start false; ClearType keeps its default until
	/// SetClearType runs.
	/// </summary>
	public StageInfo(int MasterID, int Number, int SectionMasterNumber,string Name, int typeID ,BaseStageMasters master)
	{
		StageMasterID = MasterID;
		StageNumber = Number;
		TarghtSectionNumber = SectionMasterNumber;
		StageName = Name;
		Master = master;
		WaveDict = new Dictionary<int, WaveInfo>();
		ClearFlg = false;
		OpenFlg = false;
		MaxWaveIndex = 0;
		stageTypeID = typeID;
	}

	/// <summary>
	/// クエストクリア状態により、StageInfoに開放状態をセットする。
	/// </summary>
	/// <param name="InQuest">If set to <c>true</c> in quest.</param>
	public void SetClearType(bool InQuest)
	{
		// InQuest selects the base state, None or New; a cleared stage overrides it below.
		if(InQuest)
		{
			ClearType = QuestManager.WorldClearType.None;
		}else
		{
			ClearType = QuestManager.WorldClearType.New;
		}
		if (ClearFlg)
		{
			ClearType = QuestManager.WorldClearType.Clear;

			// AllClear needs ClearFlg and all three missions: with missions true, true, false the
			// result stays Clear.
			if (mission1Clear == true && mission2Clear == true && mission3Clear == true)
			{
				ClearType = QuestManager.WorldClearType.AllClear;
			}
		}
	}
	/// <summary>
	/// Waveの定義を追加する
	/// </summary>
	/// <param name="Progress">Progress.</param>
	/// <param name="type">Type.</param>
	/// <param name="battleID">Battle I.</param>
	/// <param name="advID">Adv identifier.</param>
	/// <param name="waveIndex">Wave index.</param>
	public void AddWaveInfo(int Progress, int type, int battleID, int advID,int waveIndex)
	{
		// Entries are keyed by Progress; a repeated Progress is ignored entirely, including its
		// waveIndex, so it cannot raise MaxWaveIndex.
		if (!WaveDict.ContainsKey(Progress))
		{
			WaveDict.Add(Progress,new WaveInfo(Progress, type,battleID,advID));
			if(MaxWaveIndex < waveIndex)
				MaxWaveIndex = waveIndex;
		}
	}
	/// <summary>
	/// クリアフラグを設定する。
	/// </summary>
	/// <param name="flg">If set to <c>true</c> FALG.</param>
	public void SetClearFlg(bool flg)
	{
		ClearFlg = flg;
	}
	/// <summary>
	/// 解放フラグをONにする
	/// </summary>
	public void SetOpenFlg()
	{
		OpenFlg = true;
	}
	/// <summary>
	/// ミッションをクリアしているかをセットする
	/// </summary>
	/// <param name="Mission1">If set to <c>true</c> mission1.</param>
	/// <param name="Mission2">If set to <c>true</c> mission2.</param>
	/// <param name="Mission3">If set to <c>true</c> mission3.</param>
	public void SetMissionFlg(bool Mission1, bool Mission2, bool Mission3)
	{
		mission1Clear = Mission1;
		mission2Clear = Mission2;
		mission3Clear = Mission3;
	}
	/// <summary>
	/// A mission counts as first cleared only when the new result is true and the stored flag is
	/// still false: stored false and new true gives true, stored true gives false. Calling
	/// SetMissionFlg first would make every result false.
	/// </summary>
	public void SetFirstClearMission(bool Mission1, bool Mission2, bool Mission3)
	{
		Mission1FirstClear = (!mission1Clear && Mission1);
		Mission2FirstClear = (!mission2Clear && Mission2);
		Mission3FirstClear = (!mission3Clear && Mission3);
	}
	/// <summary>
	/// Only the value 1 counts as cleared; 0, 2 or any other value becomes false.
	/// </summary>
	public void SetMissionFlg(int Mission1, int Mission2, int Mission3)
	{
		SetMissionFlg(Mission1==1,Mission2==1,Mission3==1);
	}
}
