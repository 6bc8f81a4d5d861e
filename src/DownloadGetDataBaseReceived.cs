/*
 * Holds the database-download response. The nested CVersionClass reads the master and daily
 * version strings and URLs out of a response body and can turn them back into JSON. MasterClass
 * parses a separate master JSON document into one of two model objects, MasterModel for the fixed
 * tables and MasterModelDaily for the daily ones, and exposes each table as an array property. The
 * outer class owns one instance of each; its ConvertToModel override merges the version fields and
 * then hands the same body to the callback given to SetCallback. Every table accessor forwards to
 * MasterClass, which reads through whichever model object it currently holds, so a model that is
 * replaced or refilled is seen at once.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using MiniJSON;

public class DownloadGetDataBaseReceived : WWWReceivedBaseModel
{
    #region private class
    /// <summary>
    /// Mutable key/value pair. CVersionClass keeps the response key in Key and overwrites Value on
    /// every merge, so the same pair objects are reused for the life of the instance.
    /// </summary>
    private class StringPair
    {
        public StringPair(string _key, string _value)
        {
            Key = _key;
            Value = _value;
        }
        public string Key { get; set; }
        public string Value { get; set; }
    }
    #endregion

    #region local static
    /// <summary>
    /// Per-instance handler, null until SetCallback runs; a later SetCallback replaces it rather
    /// than adding to it.
    /// </summary>
    Action<IDictionary> callback;
    #endregion

    #region public class
    /// <summary>
    /// Two parallel arrays share one index scheme: index 0 is the master entry and index 1 the
    /// daily entry, for versions in m_arrayVer and for URLs in m_arrayUrl. The Key strings are both
    /// the names looked up by MergeVer and MergeUrl and the names written by the GetJson methods,
    /// so renaming a key changes both the parse and the serialized output.
    /// </summary>
    public class CVersionClass
    {
        #region static
        public CVersionClass()
        {
        }
        /// <summary>
        /// Values start as string.Empty, so the four properties return empty strings rather than
        /// null until a merge runs.
        /// </summary>
        private StringPair[] m_arrayVer = new StringPair[]
        {
            new StringPair("master_var", string.Empty),
            new StringPair("daily_var", string.Empty),
        };
        private StringPair[] m_arrayUrl = new StringPair[]
        {
            new StringPair("master_url", string.Empty),
            new StringPair("daily_url", string.Empty),
        };
        #endregion

        #region public

        /// <summary>
        /// Index 0 of each array is the master pair and the Daily properties use index 1, so
        /// reordering the array initializers would swap master and daily values.
        /// </summary>
        public String MasterVer
        {
            get { return m_arrayVer[0].Value; }
            set { m_arrayVer[0].Value = value; }
        }
        public String MasterUrl
        {
            get { return m_arrayUrl[0].Value; }
            set { m_arrayUrl[0].Value = value; }
        }
        public String DailyVer
        {
            get { return m_arrayVer[1].Value; }
            set { m_arrayVer[1].Value = value; }
        }
        public String DailyUrl
        {
            get { return m_arrayUrl[1].Value; }
            set { m_arrayUrl[1].Value = value; }
        }
        #endregion

        #region function

        /// <summary>
        /// Refreshes all four values from the body, versions first, then URLs. The two halves touch
        /// separate arrays, so their order does not change the result. Like MergeVer and MergeUrl,
        /// it always returns true, so the result carries no failure information.
        /// </summary>
        public bool Merge(IDictionary body)
        {
            MergeVer(body);
            MergeUrl(body);
            return true;
        }
        public bool MergeVer(IDictionary body)
        {
            foreach (StringPair item in m_arrayVer)
            {
                // Every pair is assigned whatever the base class's static GetString returns for
                // its key, so a body lacking a key still replaces the previous value rather than
                // keeping it.
                item.Value = GetString(body, item.Key);
            }
            return true;
        }
        public bool MergeUrl(IDictionary body)
        {
            foreach (StringPair item in m_arrayUrl)
            {
                item.Value = GetString(body, item.Key);
            }
            return true;
        }



        /// <summary>
        /// Builds one flat object with the keys master_var, daily_var, master_url and daily_url and
        /// serializes it with MiniJSON. Dictionary.Add throws on a repeated key, which cannot
        /// happen while the four Key strings stay distinct.
        /// </summary>
        public string GetJson()
        {
            Dictionary<string, string> body = new Dictionary<string, string>();
            foreach (StringPair item in m_arrayVer)
            {
                body.Add(item.Key,item.Value);
            }
            foreach (StringPair item in m_arrayUrl)
            {
                body.Add(item.Key, item.Value);
            }
            return Json.Serialize(body);
        }
        /// <summary>
        /// Same as GetJson but limited to the two version keys; GetJsonUrl below does the same for
        /// the two URL keys.
        /// </summary>
        public string GetJsonVer()
        {
            Dictionary<string, string> body = new Dictionary<string, string>();
            foreach (StringPair item in m_arrayVer)
            {
                body.Add(item.Key, item.Value);
            }
            return Json.Serialize(body);
        }
        public string GetJsonUrl()
        {
            Dictionary<string, string> body = new Dictionary<string, string>();
            foreach (StringPair item in m_arrayUrl)
            {
                body.Add(item.Key, item.Value);
            }
            return Json.Serialize(body);
        }
        #endregion


    }

    /// <summary>
    /// 複数param置き場
    /// </summary>
    public class MasterModel
    {
		/// <summary>
		/// Each array is filled by the matching ConvertToModel or CovertToModel call in
		/// MasterClass.ParseDataBase and is null until that parse runs.
		/// </summary>
		public AssetPassMasters[] asset_pass_masters;
		public ConstantMasters[] constant_masters;
		public DirectiveMasters[] directive_master;
		public MainQuestAreaMasters[] main_quest_area_master;
		public MainQuestChapterMasters[] main_quest_chapter_master;
		public MainQuestStageMasters[] main_quest_stage_master;
		public MainQuestWaveMasters[] main_quest_wave_master;
		public MainQuestWorldMasters[] main_quest_world_master;
		public NgWordMasters[] ng_word_master;
		public RankCalculateMasters[] rank_calculate_master;
		public TipsMasters[] tips_master;
		public TrialMasters[] trial_master;
		public UnitEnhanceCostMasters[] unit_enhance_cost_master;
        public MasterModel()
        {
        }
        ~MasterModel()
        {
			asset_pass_masters = null;
			constant_masters = null;
			directive_master = null;
			main_quest_area_master = null;
			main_quest_chapter_master = null;
			main_quest_stage_master = null;
			main_quest_wave_master = null;
			main_quest_world_master = null;
			ng_word_master = null;
			rank_calculate_master = null;
			tips_master = null;
			trial_master = null;
			unit_enhance_cost_master = null;

        }
    }
	/// <summary>
	/// 複数param置き場(daily)
	/// </summary>
	public class MasterModelDaily
	{
		/// <summary>
		/// Each array is filled only by MasterClass.ParseDataBaseDaily, from the daily JSON, and is
		/// null until that parse runs.
		/// </summary>
		public ActiveSkillMasters[] active_skill_master;
		public EnemyActiveSkillMasters[] enemy_active_skill_master;
		public PassiveSkillMasters[] passive_skill_master;
		public RodFeverSkillMasters[] rod_fever_skill_master;
		public RodLeaderSkillMasters[] rod_leader_skill_master;
		public RodMasters[] rod_master;
		public RodMaterialMasters[] rod_material_master;
		public RodSeriesMasters[] rod_series_master;
		public RodTimeBonusGroupMasters[] rod_time_bonus_group_master;
		public RodTimeBonusMasters[] rod_time_bonus_master;
		public SoulSkillMasters[] soul_skill_master;
		public UnitMasters[] unit_master;
		public MasterModelDaily()
		{
		}
		~MasterModelDaily()
		{
			active_skill_master = null;
			enemy_active_skill_master = null;
			passive_skill_master = null;
			rod_fever_skill_master = null;
			rod_leader_skill_master = null;
			rod_master = null;
			rod_material_master = null;
			rod_series_master = null;
			rod_time_bonus_group_master = null;
			rod_time_bonus_master = null;
			soul_skill_master = null;
			unit_master = null;
		}
	}

	/// <summary>
	/// マスタデータ管理クラス
	/// </summary>
	public class MasterClass
	{
		/// <summary>
		/// These are the values for Parse's parse_type argument. 0 fills the fixed tables in
		/// MasterModel and 1 the daily tables in MasterModelDaily; any other value parses nothing
		/// and only invokes the Finish handler.
		/// </summary>
		public const int PARSE_TYPE_FIXED = 0; // fixed固定パース
		public const int PARSE_TYPE_FREQ = 1; //固定数以上パース
		/// <summary>
		/// Both models are created in the constructor, but SetMasterModel and SetMasterModelDaily
		/// accept null. The table accessors would then throw NullReferenceException until a Parse
		/// of the matching type recreates the model.
		/// </summary>
		private MasterModel Master;
		private MasterModelDaily MasterDaily;
		public MasterClass()
		{
			Master = new MasterModel();
			MasterDaily = new MasterModelDaily();
		}
		/// <summary>
		/// マスター用
		/// </summary>
		public MasterModel GetMasterModel()
		{
			return Master;
		}
		/// <summary>
		/// Swaps in the given instance rather than copying into it. Afterwards GetMasterModel and
		/// every fixed-table accessor read the new object, and a later fixed Parse fills that
		/// object.
		/// </summary>
		public void SetMasterModel(MasterModel master)
		{
			Master = master;
		}
		/// <summary>
		/// マスター毎日更新用
		/// </summary>
		public MasterModelDaily GetMasterModelDaily()
		{
			return MasterDaily;
		}
		public void SetMasterModelDaily(MasterModelDaily master)
		{
			MasterDaily = master;
		}
		~MasterClass()
		{
		}

		//Daily
		public ActiveSkillMasters[] ActiveSkillMaster
		{
			// Table accessors return the model's array reference itself, so callers share the
			// array, and a later parse is seen by anyone who reads the property again.
			get { return MasterDaily.active_skill_master; }
		}
		//Fixed
		public AssetPassMasters[] AssetPassMaster
		{
			get { return Master.asset_pass_masters; }
		}
		//Fixed
		public ConstantMasters[] ConstantMaster
		{
			get { return Master.constant_masters; }
		}
		//Daily
		public EnemyActiveSkillMasters[] EnemyActiveSkillMaster
		{
			get { return MasterDaily.enemy_active_skill_master; }
		}
		//Fixed
		public NgWordMasters[] NgWordMaster
		{
			get { return Master.ng_word_master; }
		}
		//Daily
		public PassiveSkillMasters[] PassiveSkillMaster
		{
			get { return MasterDaily.passive_skill_master; }
		}
		//Fixed
		public RankCalculateMasters[] RankCaluculateMaster
		{
			get { return Master.rank_calculate_master; }
		}
		//Daily
		public RodFeverSkillMasters[] RodFeverSkillMaster
		{
			get { return MasterDaily.rod_fever_skill_master; }
		}
		//Daily
		public RodLeaderSkillMasters[] RodLeaderSkillMaster
		{
			get { return MasterDaily.rod_leader_skill_master; }
		}
		//Daily
		public RodMaterialMasters[] RodMaterialMaster
		{
			get { return MasterDaily.rod_material_master; }
		}
		//Daily
		public RodTimeBonusGroupMasters[] RodTimeBonusGroupMaster
		{
			get { return MasterDaily.rod_time_bonus_group_master; }
		}
		//Daily
		public RodTimeBonusMasters[] RodTimeBonusMaster
		{
			get { return MasterDaily.rod_time_bonus_master; }
		}
		//Daily
		public SoulSkillMasters[] SoulSkillMaster
		{
			get { return MasterDaily.soul_skill_master; }
		}
		//Fixed
		public TipsMasters[] TipsMaster
		{
			get { return Master.tips_master; }
		}
		//Fixed
		public TrialMasters[] TrialMaster
		{
			get { return Master.trial_master; }
		}
		//Fixed
		public UnitEnhanceCostMasters[] UnitEnhanceCostMaster
		{
			get { return Master.unit_enhance_cost_master; }
		}


		//Fixed
		public DirectiveMasters[] DirectiveMaster
        {
			get
            {
				return Master.directive_master;
            }
			// Only the tables with a setter and a Release method can be dropped after loading:
			// directive and the main quest area, chapter, stage, wave and world tables in the
			// fixed model, and the rod, rod series and unit tables in the daily model. The others
			// stay until the next parse overwrites them.
			set
            {
				Master.directive_master = value;
            }

        }
		/// <summary>
		/// Nulls only the model's reference; an array a caller fetched earlier stays alive while
		/// that caller holds it. The next fixed Parse refills the field.
		/// </summary>
		public void DirectiveMasterRelease()
        {
			Master.directive_master = null;
        }

		//Fixed
		public MainQuestAreaMasters[] MainQuestAreaMaster
		{
			get
			{
				return Master.main_quest_area_master;
			}
			set
			{
				Master.main_quest_area_master = value;
			}

		}
		public void MainQuestAreaMasterRelease()
		{
			Master.main_quest_area_master = null;
		}

		//Fixed
		public MainQuestChapterMasters[] MainQuestChapterMaster
		{
			get
			{
				return Master.main_quest_chapter_master;
			}
			set
			{
				Master.main_quest_chapter_master = value;
			}

		}
		public void MainQuestChapterMasterRelease()
		{
			Master.main_quest_chapter_master = null;
		}

		//Fixed
		public MainQuestStageMasters[] MainQuestStageMaster
		{
			get
			{
				return Master.main_quest_stage_master;
			}
			set
			{
				Master.main_quest_stage_master = value;
			}

		}
		public void MainQuestStageMasterRelease()
		{
			Master.main_quest_stage_master = null;
		}

		//Fixed
		public MainQuestWaveMasters[] MainQuestWaveMaster
		{
			get
			{
				return Master.main_quest_wave_master;
			}
			set
			{
				Master.main_quest_wave_master = value;
			}

		}
		public void MainQuestWaveMasterRelease()
		{
			Master.main_quest_wave_master = null;
		}

		//Fixed
		public MainQuestWorldMasters[] MainQuestWorldMaster
		{
			get
			{
				return Master.main_quest_world_master;
			}
			set
			{
				Master.main_quest_world_master = value;
			}

		}
		public void MainQuestWorldMasterRelease()
		{
			Master.main_quest_world_master = null;
		}

		//Daily
		public RodMasters[] RodMaster
		{
			get
			{
				return MasterDaily.rod_master;
			}
			set
			{
				MasterDaily.rod_master = value;
			}

		}
		public void RodMasterRelease()
		{
			MasterDaily.rod_master = null;
		}

		//Daily
		public RodSeriesMasters[] RodSeriesMaster
		{
			get
			{
				return MasterDaily.rod_series_master;
			}
			set
			{
				MasterDaily.rod_series_master = value;
			}

		}
		public void RodSeriesRelease()
		{
			MasterDaily.rod_series_master = null;
		}

		//Daily
		public UnitMasters[] UnitMaster
		{
			get
			{
				return MasterDaily.unit_master;
			}
			set
			{
				MasterDaily.unit_master = value;
			}

		}
		public void UnitMasterRelease()
		{
			MasterDaily.unit_master = null;
		}


		/// <summary>
		/// Dispatches on parse_type to one of the two private parsers. Both run synchronously and
		/// return without calling Finish, which is invoked only for an unrecognized type; for
		/// example, parse_type 2 leaves both models untouched and calls Finish.
		/// </summary>
		public void Parse(string master_db_json,Handler Finish, int parse_type = PARSE_TYPE_FIXED)
		{
			switch (parse_type)
			{
				case PARSE_TYPE_FIXED:
					ParseDataBase(master_db_json);
					break;
				case PARSE_TYPE_FREQ:
					ParseDataBaseDaily(master_db_json);
					break;
				default:
					Finish();
					break;
			}
		}

		/// <summary>
		/// Parses the fixed master JSON and overwrites every MasterModel field, including tables a
		/// caller had released. The model is recreated first if SetMasterModel left it null.
		/// </summary>
		private void ParseDataBase(string master_db_json)
		{
			if (Master == null)
			{
				Master = new MasterModel();
			}
			// The whole document is deserialized at once into a MiniJSON dictionary tree; the cast
			// requires the top level to be a JSON object.
			IDictionary body = (IDictionary)Json.Deserialize(master_db_json);
			// Clearing the parameter drops only this method's reference to the JSON text. The
			// forced collection that follows can reclaim the string only if the caller no longer
			// references it.
			master_db_json = null;
			GC.Collect();
			{
				// Each converter receives the same full body dictionary, and its result replaces
				// whatever array that table held before.
				Master.asset_pass_masters = AssetPassMasters.ConvertToModel(body);
				Master.constant_masters = ConstantMasters.ConvertToModel(body);
				Master.directive_master = DirectiveMasters.CovertToModel(body);
				Master.main_quest_area_master = MainQuestAreaMasters.ConvertToModel(body);
				Master.main_quest_chapter_master = MainQuestChapterMasters.ConvertToModel(body);
				Master.main_quest_stage_master = MainQuestStageMasters.ConvertToModel(body);
				Master.main_quest_wave_master = MainQuestWaveMasters.ConvertToModel(body);
				Master.main_quest_world_master = MainQuestWorldMasters.ConvertToModel(body);
				Master.ng_word_master = NgWordMasters.ConvertToModel(body);
				Master.rank_calculate_master = RankCalculateMasters.ConvertToModel(body);
				Master.tips_master = TipsMasters.ConvertToModel(body);
				Master.trial_master = TrialMasters.ConvertToModel(body);
				Master.unit_enhance_cost_master = UnitEnhanceCostMasters.CovertToModel(body);
			}
			// The intermediate dictionary is cleared and dropped and another forced collection
			// follows. GC.Collect performs a full blocking collection, so this method is costly on
			// whatever thread calls Parse.
			body.Clear();
			body = null;
			GC.Collect();
		}
		/// <summary>
		/// Daily counterpart of ParseDataBase with the same steps, writing the twelve
		/// MasterModelDaily tables instead.
		/// </summary>
		private void ParseDataBaseDaily(string master_db_json)
		{
			if (MasterDaily == null)
			{
				MasterDaily = new MasterModelDaily();
			}
			IDictionary body = (IDictionary)Json.Deserialize(master_db_json);
			master_db_json = null;
			GC.Collect();
			{
				MasterDaily.active_skill_master = ActiveSkillMasters.ConvertToModel(body);
				MasterDaily.enemy_active_skill_master = EnemyActiveSkillMasters.ConvertToModel(body);
				MasterDaily.passive_skill_master = PassiveSkillMasters.ConvertToModel(body);
				MasterDaily.rod_fever_skill_master = RodFeverSkillMasters.ConvertToModel(body);
				MasterDaily.rod_leader_skill_master = RodLeaderSkillMasters.ConvertToModel(body);
				MasterDaily.rod_master = RodMasters.ConvertToModel(body);
				MasterDaily.rod_material_master = RodMaterialMasters.ConvertToModel(body);
				MasterDaily.rod_series_master = RodSeriesMasters.ConvertToModel(body);
				MasterDaily.rod_time_bonus_group_master = RodTimeBonusGroupMasters.ConvertToModel(body);
				MasterDaily.rod_time_bonus_master = RodTimeBonusMasters.ConvertToModel(body);
				MasterDaily.soul_skill_master = SoulSkillMasters.ConvertToModel(body);
				MasterDaily.unit_master = UnitMasters.ConvertToModel(body);
			}
			body.Clear();
			body = null;
			GC.Collect();
		}
	}

    #endregion

    #region Variables
    //master_var,daily_var
    //master_url,daily_url
    CVersionClass m_versionClass = new CVersionClass();
    /// <summary>
    /// Both helpers live as long as the response object. Version data arrives through
    /// ConvertToModel, while the table properties below return null until m_masterClass has been
    /// given data by its Parse.
    /// </summary>
    MasterClass m_masterClass = new MasterClass();
    #endregion

    #region Constructor
	public DownloadGetDataBaseReceived()
	{
	}
    #endregion

    #region Properties
	/// <summary>
	/// 一回だけ取得してキャッシュしてください
	/// </summary>
	public CVersionClass VersionClass { get { return m_versionClass; } }

	/// <summary>
	/// Read-only shortcuts into m_versionClass; they reflect the latest merge and any values set
	/// through VersionClass.
	/// </summary>
	public string		MasterVer { get { return m_versionClass.MasterVer; } }
	public string		MasterUrl { get { return m_versionClass.MasterUrl; } }
	public string		DailyVer { get { return m_versionClass.DailyVer; } }
	public string		DailyUrl { get { return m_versionClass.DailyUrl; } }

	/// <summary>
	/// アクティブスキルマスター
	/// </summary>
	public ActiveSkillMasters[] ActiveSkillMaster {
		// Each table property forwards to the MasterClass accessor of the same name, so the value
		// comes from whichever model MasterClass currently holds.
		get { return m_masterClass.ActiveSkillMaster; }
	}
	/// <summary>
	/// アセットパスマスター
	/// </summary>
	public AssetPassMasters[] AssetPassMaster {
		get { return m_masterClass.AssetPassMaster; }
	}
	/// <summary>
	/// 定数マスター
	/// </summary>
	public ConstantMasters[] ConstantMaster {
		get { return m_masterClass.ConstantMaster; }
	}
	/// <summary>
	/// 指示書マスター
	/// </summary>
	public DirectiveMasters[] DirectiveMaster {
		get { return m_masterClass.DirectiveMaster; }
	}
	//指示書を使用後Set(null)にしてください（メモリ圧迫を防ぐため）
	public void DirectiveMasterRelease()
    {
		// Goes through the MasterClass setter rather than its DirectiveMasterRelease method; both
		// null the same model field, as do the other Release methods below.
		m_masterClass.DirectiveMaster = null;
    }

	/// <summary>
	/// 相手アクティブスキルマスター
	/// </summary>
	public EnemyActiveSkillMasters[] EnemyActiveSkillMaster {
		get { return m_masterClass.EnemyActiveSkillMaster; }
	}
	/// <summary>
	/// メインクエストエリアマスター
	/// </summary>
	public MainQuestAreaMasters[] MainQuestAreaMaster {
		get { return m_masterClass.MainQuestAreaMaster; }
	}
	//メインクエストエリアマスター使用後Set(null)にしてください（メモリ圧迫を防ぐため）
	public void MainQuestAreaMasterRelease()
	{
		m_masterClass.MainQuestAreaMaster = null;
	}


	/// <summary>
	/// メインクエストチャプターマスター
	/// </summary>
	public MainQuestChapterMasters[] MainQuestChapterMaster {
		get { return m_masterClass.MainQuestChapterMaster; }
	}
	//MainQuestChapterMasterRelease使用後Set(null)にしてください（メモリ圧迫を防ぐため）
	public void MainQuestChapterMasterRelease()
	{
		m_masterClass.MainQuestChapterMaster = null;
	}


	/// <summary>
	/// メインクエストステージマスター
	/// </summary>
	public MainQuestStageMasters[] MainQuestStageMaster {
		get { return m_masterClass.MainQuestStageMaster; }
	}
	//MainQuestStageMaster使用後Set(null)にしてください（メモリ圧迫を防ぐため）
	public void MainQuestStageMasterRelease()
	{
		m_masterClass.MainQuestStageMaster = null;
	}

	/// <summary>
	/// メインクエストウェーブマスター
	/// </summary>
	public MainQuestWaveMasters[] MainQuestWaveMaster {
		get { return m_masterClass.MainQuestWaveMaster; }
	}
	//MainQuestWaveMaster使用後Set(null)にしてください（メモリ圧迫を防ぐため）
	public void MainQuestWaveMasterRelease()
	{
		m_masterClass.MainQuestWaveMaster = null;
	}

	/// <summary>
	/// メインクエストワールドマスター
	/// </summary>
	public MainQuestWorldMasters[] MainQuestWorldMaster {
		get { return m_masterClass.MainQuestWorldMaster; }
	}
	//MainQuestWorldMaster使用後Set(null)にしてください（メモリ圧迫を防ぐため）
	public void MainQuestWorldMasterRelease()
	{
		m_masterClass.MainQuestWorldMaster = null;
	}

	/// <summary>
	/// NGワードマスター
	/// </summary>
	public NgWordMasters[] NgWordMaster {
		get { return m_masterClass.NgWordMaster; }
	}
	/// <summary>
	/// パッシブスキルマスター
	/// </summary>
	public PassiveSkillMasters[] PassiveSkillMaster {
		get { return m_masterClass.PassiveSkillMaster; }
	}
	/// <summary>
	/// ランク計算マスター
	/// </summary>
	public RankCalculateMasters[] RankCaluculateMaster {
		get { return m_masterClass.RankCaluculateMaster; }
	}
	/// <summary>
	/// ロッドFeverスキルマスター
	/// </summary>
	public RodFeverSkillMasters[] RodFeverSkillMaster {
		get { return m_masterClass.RodFeverSkillMaster; }
	}
	/// <summary>
	/// ロッドリーダースキルマスター
	/// </summary>
	public RodLeaderSkillMasters[] RodLeaderSkillMaster {
		get { return m_masterClass.RodLeaderSkillMaster; }
	}
	/// <summary>
	/// ロッドマスター
	/// </summary>
	public RodMasters[] RodMaster {
		get { return m_masterClass.RodMaster; }
	}
	/// <summary>
	/// ロッド素材マスター
	/// </summary>
	public RodMaterialMasters[] RodMaterialMaster {
		get { return m_masterClass.RodMaterialMaster; }
	}
	/// <summary>
	/// ロッド系統マスター
	/// </summary>
	public RodSeriesMasters[] RodSeriesMaster {
		get { return m_masterClass.RodSeriesMaster; }
	}

	/// <summary>
	/// ロッド時間ボーナスグループマスター
	/// </summary>
	public RodTimeBonusGroupMasters[] RodTimeBonusGroupMaster {
		get { return m_masterClass.RodTimeBonusGroupMaster; }
	}
	/// <summary>
	/// ロッド時間ボーナスマスター
	/// </summary>
	public RodTimeBonusMasters[] RodTimeBonusMaster {
		get { return m_masterClass.RodTimeBonusMaster; }
	}
	/// <summary>
	/// ソウルスキルマスター
	/// </summary>
	public SoulSkillMasters[] SoulSkillMaster {
		get { return m_masterClass.SoulSkillMaster; }
	}
	/// <summary>
	/// TIPSマスター
	/// </summary>
	public TipsMasters[] TipsMaster {
		get { return m_masterClass.TipsMaster; }
	}
	/// <summary>
	/// 検査マスター
	/// </summary>
	public TrialMasters[] TrialMaster {
		get { return m_masterClass.TrialMaster; }
	}
	/// <summary>
	/// ユニット強化コストマスター
	/// </summary>
	public UnitEnhanceCostMasters[] UnitEnhanceCostMaster {
		get { return m_masterClass.UnitEnhanceCostMaster; }
	}
	/// <summary>
	/// ユニットマスター
	/// </summary>
	public UnitMasters[] UnitMaster {
		get { return m_masterClass.UnitMaster; }
	}


    #endregion

    #region Delegate

    /// <summary>
    /// Merges the version fields first and then passes the unchanged body to the callback, if one
    /// is set. Because of this order, the callback can already read the updated MasterVer,
    /// MasterUrl, DailyVer and DailyUrl.
    /// </summary>
    protected override void ConvertToModel(IDictionary body)
    {
        Merge(body);
        if (callback != null)
            callback(body);
    }

    #endregion

    #region Functions
    /// <summary>
    /// Public entry to the same version merge that ConvertToModel uses; it does not invoke the
    /// callback and always returns true.
    /// </summary>
    public bool Merge(IDictionary body)
    {
        return m_versionClass.Merge(body);
    }

    /// <summary>
    /// Serializes all four version and URL values; VersionClass.GetJsonVer and GetJsonUrl give the
    /// two halves separately.
    /// </summary>
    public string GetJson()
    {
        return m_versionClass.GetJson();
    }

	public void SetCallback(Action<System.Collections.IDictionary> _callback)
    {
        callback = _callback;
    }

    #endregion

}
