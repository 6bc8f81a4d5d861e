/*
 * Collects the setup of one quest run: flags, wave records and the enemies placed in each wave,
 * plus a small JSON payload for the server. Waves are registered by wave ID with SetWaveInfo, and
 * a second map from battle ID back to wave ID lets enemies be added by battle ID. Because of that
 * map, every AddEnemy or AddDummyEnemy call needs an earlier SetWaveInfo with the same battle ID.
 * Each WaveInfo owns a list of EnemyInfo objects, and EnemyInfo derives HP, ATK and DEF by linear
 * interpolation from a status record. SectionInfo is separate and tracks a world section.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class QuestInfo
{
    public QuestManager.WorldType WorldType;
    public QuestManager.QuestType QuestType;
    public StageInfo Stage_Info;
    public AreaInfo Area_Info;
    public bool Tutorial;                                       //チュートリアルかどうか
    public int AllWave;                                         //バトル数
    public bool Boss;                                           //ボス有無
    public bool FireStone, WaterStone, WoodStone, LightStone, DarkStone;  //クエストドロップエレメント
    /// <summary>
    /// Keyed by wave ID; the read methods GetWaveCommandType, GetBattleWaveID and GetAdventureID
    /// all index this map.
    /// </summary>
    public Dictionary<int, WaveInfo> WaveInfoDict = new Dictionary<int, WaveInfo>();       //WAVEデータ
    /// <summary>
    /// Maps battle ID to wave ID. The AddEnemy methods take a battle ID and go through this map to
    /// reach the wave.
    /// </summary>
    public Dictionary<int, int> BattleIDDict = new Dictionary<int, int>();                      //WAVEデータ(バトルIDをキーにする)
    public long ServerTime;		//時間制イベント設置終了時間
    public int xxx_Quest_Term_Masters_Id;           //xxx時間制クエスト設置マスタID
    public string JsonCode;                                     //サーバーから持ってきたデータ
    public bool ExistAdventure;                                 //冒険ステージが含まれているかどうか

	//イベントクエストのボスウェーブがあるかどうか
	public bool EventBossWaveFlg = false;		// 具体的にはレイドボスのウェーブがあるか

    /// <summary>
    /// Resets ExistAdventure and EventBossWaveFlg; other fields keep their defaults until the
    /// setters run.
    /// </summary>
    public QuestInfo()
    {
        if (WaveInfoDict == null) WaveInfoDict = new Dictionary<int, WaveInfo>();
        if (BattleIDDict == null) BattleIDDict = new Dictionary<int, int>();

        ExistAdventure = false;
        EventBossWaveFlg = false;
    }

    public void SetTutorialFlg(bool tutorial)
    {
        Tutorial = tutorial;
    }

    public void SetAllWaveCount(int count)
    {
        AllWave = count;
    }

    /// <summary>
    /// A wave ID that is already registered is ignored, so the first registration wins and later
    /// ones are dropped.
    /// </summary>
    public void SetWaveInfo(int waveID, int type, int battleID, int advID)
    {
        if (!WaveInfoDict.ContainsKey(waveID))
        {
            WaveInfoDict.Add(waveID, new WaveInfo(waveID,type,battleID,advID));
            // A battle ID of -1 gets no entry in the reverse map, so no enemy can be added to that
            // wave by battle ID. A battle ID already mapped to another wave makes Dictionary.Add
            // throw.
            if (battleID != -1)
            {
                BattleIDDict.Add(battleID, waveID);
            }
          
            // Command types 1 and 2 mark an adventure wave. Once set, ExistAdventure stays true
            // until a new QuestInfo is made, because DeleteMonsterInfo does not reset it.
            if (type == 1 || type == 2)
            {
                ExistAdventure = true;
            }
        }
    }

    public bool AdventureCheck()
    {
        return true;
    }


    #region エネミー登録
    //エネミー登録
    public void AddEnemy(EnemyUnitMasters monsterMaster, int wave, int lane ,int line ,int level ,MonsterSizeDefine.MonsterSize size,bool BossAttribute, int DropType, int DropRare, int DropCoin, int DropRankPoint)
    {

        // The wave argument is a battle ID. An unregistered one throws KeyNotFoundException from
        // BattleIDDict before anything is added.
        WaveInfoDict[BattleIDDict[wave]].AddEnemy(monsterMaster, lane, line, level, size, BossAttribute, DropType, DropRare, DropCoin, DropRankPoint);
		// レイドボスを登場させるかどうか
		if( BossAttribute == true && size == MonsterSizeDefine.MonsterSize.Maximum ){
			// Only the pair of boss attribute and Maximum size sets this flag, and nothing here
			// clears it again.
			EventBossWaveFlg = true;
		}
    }

    //ダミーデータ登録
    public void AddDummyEnemy(int ID, int wave, int lane, int line, int level, MonsterSizeDefine.MonsterSize size, bool BossAttribute, int DropType, int DropRare,int DropCoin,int DropRankPoint)
    {

        // Same lookup as AddEnemy, with a battle ID resolved to a wave ID; the enemy status comes
        // from the dummy table instead of a unit master.
        WaveInfoDict[BattleIDDict[wave]].AddDummyEnemy(ID, lane, line, level, size, BossAttribute, DropType, DropRare,DropCoin,DropRankPoint);
		// レイドボスを登場させるかどうか
		if( BossAttribute == true && size == MonsterSizeDefine.MonsterSize.Maximum ){
			EventBossWaveFlg = true;
		}
    }
    #endregion


    #region サーバー用データ



    //サーバーに所持時間を送るためのJsonコード作成
    public string GetJsonCodeServerTime()
    {
        // Both values are stored with ToString, so the JSON carries them as strings; for example,
        // id 12 and time 1500 give "12" and "1500".
        Dictionary<string, string> data = new Dictionary<string, string>();

        data.Add("xxx_quest_term_masters_id", xxx_Quest_Term_Masters_Id.ToString());
        data.Add("server_time", ServerTime.ToString());

        string Code = Json.Serialize(data);

        return Code;
    }
    #endregion

    #region リザルト用データ取得関数

    //エネミーデータ作成
    public EnemyInfo[] GetEnemyInfos()
    {
        // Flattens every wave's list into one array. Waves follow the map's key enumeration and
        // enemies keep their insertion order; with no waves the result is an empty array.
        List<EnemyInfo> EnemyInfo = new List<EnemyInfo>();
        //エネミーデータ作成
        Dictionary<int, WaveInfo>.KeyCollection keys = WaveInfoDict.Keys;
        foreach (var key in keys)
        {
            for(int i = 0 ; i < WaveInfoDict[key].MonsterStatus.Count; i++)
            {
                EnemyInfo.Add(WaveInfoDict[key].MonsterStatus[i]);
            }
        }

        return EnemyInfo.ToArray();
    }

    //WAVEタイプを取得する
    public int GetWaveCommandType(int WaveID)
    {
        // Takes a wave ID, not a battle ID; an unknown ID throws KeyNotFoundException, as in the
        // two getters below.
        return WaveInfoDict[WaveID].CommandType;
    }

    //バトルWAVEIDを取得する
    public int GetBattleWaveID(int WaveID)
    {
        return WaveInfoDict[WaveID].BattleID;
    }
    //冒険IDを取得する
    public int GetAdventureID(int WaveID)
    {
        return WaveInfoDict[WaveID].AdvID;
    }
    #endregion

    //誕生石取得用
    public void SetBornStoneColor(bool Fire, bool Water, bool Wood, bool Light, bool Dark)
    {
        FireStone = Fire;
        WaterStone = Water;
        WoodStone = Wood;
        LightStone = Light;
        DarkStone = Dark;
    }

    //エネミー情報を全削除する
	public void DeleteMonsterInfo()
	{
        // Clears each wave's list before dropping the maps, so any WaveInfo still referenced
        // elsewhere is emptied too. EventBossWaveFlg and ExistAdventure are left as they are.
        Dictionary<int, WaveInfo>.KeyCollection keys = WaveInfoDict.Keys;
        foreach (var key in keys)
        {
            WaveInfoDict[key].MonsterStatus.Clear();
        }

        WaveInfoDict.Clear();
        BattleIDDict.Clear();
    }
}

/// <summary>
/// One wave: its command type, battle ID and adventure ID are fixed at construction, and its
/// enemies build up in MonsterStatus.
/// </summary>
public class WaveInfo
{
    private int m_waveID;
    private int m_commandType;
    private int m_battleID;
    private int m_advID;
    public List<EnemyInfo> MonsterStatus;

    public WaveInfo(int waveID,int type,int battleID,int advID)
    {
        m_waveID = waveID;
        m_commandType = type;
        m_battleID = battleID;
        m_advID = advID;
        MonsterStatus = new List<EnemyInfo>();
    }

    public int WaveID
    {
        get
        {
            return m_waveID;
        }
    }
    public int CommandType
    {
        get
        {
            return m_commandType;
        }
    }
    public int BattleID
    {
        get
        {
            return m_battleID;
        }
    }
    public int AdvID
    {
        get
        {
            return m_advID;
        }
    }

    public void AddEnemy(EnemyUnitMasters monsterMaster, int lane, int line, int level, MonsterSizeDefine.MonsterSize size, bool BossAttribute, int DropType, int DropRare, int DropCoin, int DropRankPoint)
    {
        // Stamps each enemy with this wave's ID, so EnemyInfo.Wave holds the wave ID even though
        // QuestInfo.AddEnemy was given a battle ID.
        MonsterStatus.Add(new EnemyInfo(monsterMaster, m_waveID, lane, line, level, size, BossAttribute, DropType,DropRare,DropCoin,DropRankPoint));
    }

    public void AddDummyEnemy(int ID, int lane, int line, int level, MonsterSizeDefine.MonsterSize size, bool BossAttribute, int DropType, int DropRare, int DropCoin, int DropRankPoint)
    {
        // The dummy ID is used twice: to fetch the status record from the MonsterDefineManager
        // instance and as the enemy's monster ID.
        MonsterStatus.Add(new EnemyInfo(AbstractManager<MonsterDefineManager>.GetInstance().Getdf_EnemyStatus_Dummy(ID), ID, m_waveID, lane, line, level, size, BossAttribute, DropType, DropRare, DropCoin, DropRankPoint));
    }
}

public class EnemyInfo
{
    private int m_monsterID;
    private int m_monsterGraphicID;
    private int m_wave;
    private int m_lane;
    private int m_line;
    private int m_level;
    private df_EnemyStatus m_status;
    private MonsterSizeDefine.MonsterSize m_size;
    private int m_dropType;
    private int m_dropRare;
    private int m_dropCoin;
    private int m_dropRankPoint;
    private bool m_bossAttribute;

    public EnemyInfo(EnemyUnitMasters monsterMaster,int wave,int lane,int line,int level,MonsterSizeDefine.MonsterSize size,bool BossAttribute, int DropType,int DropRare,int DropCoin,int DropRankPoint)
    {
        // The status record is fetched once here and held, so the stat formulas below read this
        // record and not the master.
        m_status = AbstractManager<MonsterDefineManager>.GetInstance().de_EnemyStatusForUnitMaster(monsterMaster);
        m_monsterID = monsterMaster.Id;
        m_monsterGraphicID = monsterMaster.GraphicsClientId;
        m_wave = wave;
        m_lane = lane;
        m_line = line;
        m_level = level;
        m_size = size;
        m_bossAttribute = BossAttribute;
        m_dropType = DropType;
        m_dropRare = DropRare;
        m_dropCoin = DropCoin;
        m_dropRankPoint = DropRankPoint;
    }

    //ダミー用
    public EnemyInfo(df_EnemyStatus enemyStatus, int id, int wave, int lane, int line, int level, MonsterSizeDefine.MonsterSize size, bool BossAttribute, int DropType, int DropRare, int DropCoin, int DropRankPoint)
    {
        m_status = enemyStatus;
        m_monsterID = id;
        // In the dummy path the graphic ID comes from the status record instead of a unit master.
        m_monsterGraphicID = enemyStatus.GraphicID;
        m_wave = wave;
        m_lane = lane;
        m_line = line;
        m_level = level;
        m_size = size;
        m_bossAttribute = BossAttribute;
        m_dropType = DropType;
        m_dropRare = DropRare;
        m_dropCoin = DropCoin;
        m_dropRankPoint = DropRankPoint;
    }
    //取得専用
    public int MonsterID
    {
        get
        {
            return m_monsterID;
        }
    }
    public int MonsterGraphicID
    {
        get
        {
            return m_monsterGraphicID;
        }
    }
    public int Wave
    {
        get
        {
            return m_wave;
        }
    }
    public int Lane
    {
        get
        {
            return m_lane;
        }
    }
    public int Line
    {
        get
        {
            return m_line;
        }
    }
    public int Level
    {
        get
        {
            return m_level;
        }
    }
    public df_EnemyStatus status
    {
        get
        {
            return m_status;
        }
    }
    public MonsterSizeDefine.MonsterSize Size
    {
        get
        {
            return m_size;
        }
    }
    public bool BossAttribute
    {
        get
        {
            return m_bossAttribute;
        }
    }
    public int DropType
    {
        get
        {
            return m_dropType;
        }
    }
    public int DropRare
    {
        get
        {
            return m_dropRare;
        }
    }
    public int DropCoin
    {
        get
        {
            return m_dropCoin;
        }
    }
    public int DropRankPoint
    {
        get
        {
            return m_dropRankPoint;
        }
    }


    #region ステータス補正計算

    //HP計算
    public int GetHP()
    {
        int Value = 0;

        Value = m_status.MinHP;
        // Interpolates linearly, giving MinHP at level 1 and MaxHP at level 100, with the integer
        // division truncating. For MinHP 100, MaxHP 1090 and level 50, the steps are (990*49)/99 =
        // 490, so the result is 590. A level above 100 goes past MaxHP.
        Value += ((m_status.MaxHP - m_status.MinHP) * (Level-1)) / 99;

        return Value;
    }

    //ATK計算
    public int GetATK()
    {
        int Value = 0;
        Value = m_status.MinATK;
        // Same formula for ATK. For MinATK 20, MaxATK 218 and level 10, (198*9)/99 = 18, so the
        // result is 38.
        Value += ((m_status.MaxATK - m_status.MinATK) * (Level - 1)) / 99;

        return Value;
    }

    //DEF計算
    public int GetDEF()
    {
        int Value = 0;

        Value = m_status.MinDEF;
        // Truncation can hide small steps. For MinDEF 10, MaxDEF 60 and level 2, (50*1)/99 = 0, so
        // DEF stays 10.
        Value += ((m_status.MaxDEF - m_status.MinDEF) * (Level - 1)) / 99;

        return Value;
    }
    public int Attribute
    {
        get
        {
            // Attribute and both turn values are read from the status record on each call; they
            // are not copied at construction.
            return m_status.Attribute;
        }
    }
    public int ATKTurnMin
    {
        get
        {
            return m_status.ATKTurnMin;
        }
    }
    public int ATKTurnMax
    {
        get
        {
            return m_status.ATKTurnMax;
        }
    }
    #endregion
}

public class QuestWaveIDInfo : MonoBehaviour
{
    public int MasterID;
    public string Name;

    public QuestWaveIDInfo(int masterID, int stageMasterID)
    {
        MasterID = masterID;
        // Copies the component's current object name at construction; a later rename does not
        // update Name.
        Name = this.name;
    }
}
