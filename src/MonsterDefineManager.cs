using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unit and enemy defines built from the master data: unit status by master ID, picture book
/// entries by album number, and the enemy status of an enemy unit master row.
/// </summary>
public class MonsterDefineManager : AbstractManager<MonsterDefineManager>
{
	/// <summary>
	/// Weak point of a large enemy, in the order of the hex neighbours (mm is the centre).
	/// </summary>
	public enum WeakPointPos
	{
		None = -1,
		mm = 0,		// the centre cell: HexAroundLPos[level, 0]; the others follow its order
		lt,
		rt,
		lm,
		rm,
		lb,
		rb,
	}

	/// <summary>
	/// What an enemy drops (EnemyInfo.DropType).
	/// </summary>
	public class DropType
	{
		public const int None = 0;
		public const int Unit = 1;
		public const int Piece = 2;
	}

	public string[] TribeIconNames = new string[]
	{
		"tipe_souzousin", "tipe_sinigami", "tipe_tukumogami", "tipe_ryuujin",
		"tipe_wajin", "tipe_aragami", "tipe_genjinsin", "tipe_ayakasigami",
	};

	public string[] AttackTypeIconNames = new string[] { "zan", "totu", "da" };

	/// <summary>
	/// Damage multiplier of a hit on an enemy's weak point.
	/// </summary>
	public float WeakRatio = 2f;

	private Dictionary<int, df_MonsterStatus> MonsterDict = new Dictionary<int, df_MonsterStatus>();
	private Dictionary<int, df_AlbumMonsterStatus> AlbumDict = new Dictionary<int, df_AlbumMonsterStatus>();

	/// <summary>
	/// Builds the defines from the unit masters, then calls Finish.
	/// </summary>
	public void MonsterDataLoad(Handler Finish)
	{
		MonsterDict.Clear();
		AlbumDict.Clear();
		UnitMasters[] units = AbstractManager<MasterDataManager>.GetInstance().GetUnitMasterData();
		if (units != null)
		{
			for (int i = 0; i < units.Length; i++)
			{
				AddMonster(ConvertUnitMaster(units[i]));
			}
		}
		if (Finish != null)
		{
			Finish();
		}
	}

	public void AddMonster(df_MonsterStatus status)
	{
		MonsterDict[status.ID] = status;
		df_AlbumMonsterStatus album;
		if (!AlbumDict.TryGetValue(status.PictureBookID, out album))
		{
			album = new df_AlbumMonsterStatus();
			album.AlbumNo = status.PictureBookID;
			album.Name = status.MonsterName;
			album.Attribute = status.Attribute;
			album.GraphicID = status.GraphicID;
			album.Rare = status.Rare;
			AlbumDict.Add(album.AlbumNo, album);
		}
		album.UniqueMonsterIDs.Add(status.ID);
	}

	private df_MonsterStatus ConvertUnitMaster(UnitMasters m)
	{
		df_MonsterStatus s = new df_MonsterStatus();
		s.ID = m.Id;
		s.MonsterName = m.Name;
		s.Attribute = m.AttributeMastersId - 1;
		s.AttackType = m.UnitAttackTypeMastersId - 1;
		s.Tribe1 = m.Tribe01UnitTribeTypeMastersId;
		s.Tribe2 = m.Tribe02UnitTribeTypeMastersId;
		s.Rare = m.UnitRarityMastersId;
		s.Cost = m.Cost;
		s.GraphicID = m.GraphicsNo;
		s.UniqueEffectID = m.EffectNo;
		s.PictureBookID = m.AlbumNo;
		s.MaxLevel = m.MaxLv;
		s.ExpTableID = m.UnitEnhanceCostMastersGroupId;
		s.SaleMoney = m.DisposalValue;
		s.TradePoint = m.BondPoint;
		s.JointPoint = m.SpendCoinCombine;
		s.MinHP = m.MinHp;
		s.MaxHP = m.MaxHp;
		s.MinATK = m.MinAttack;
		s.MaxATK = m.MaxAttack;
		s.MinREC = m.MinRecovery;
		s.MaxREC = m.MaxRecovery;
		s.MinBOMBPOW = m.MinSoulPower;
		s.MaxBOMBPOW = m.MaxSoulPower;
		s.ActiveSkillID = m.ActiveSkillMastersId;
		s.BomSkillID = m.SoulSkillMastersId;
		s.PassiveSkillID = m.PassiveSkillMastersId;
		s.AddPassiveCount = m.PassiveSkillSlot;
		s.EvolutionUnitMasterID = m.DestinationUnitMastersId;
		s.EvolutionMoney = m.SpendCoinEvolution;
		s.EvolutionTarghtMosnterAlbumNo1 = m.Target01EnemyUnitMastersAlbumNo;
		s.EvolutionTarghtMosnterAlbumNo2 = m.Target02EnemyUnitMastersAlbumNo;
		s.EvolutionTarghtMosnterAlbumNo3 = m.Target03EnemyUnitMastersAlbumNo;
		s.EvolutionTarghtMosnterAlbumNo4 = m.Target04EnemyUnitMastersAlbumNo;
		s.EvolutionTarghtMosnterAlbumNo5 = m.Target05EnemyUnitMastersAlbumNo;
		return s;
	}

	/// <summary>
	/// The unit define of a unit master ID, or null when there is none.
	/// </summary>
	public df_MonsterStatus GetMonsterStatus(int id)
	{
		df_MonsterStatus ret;
		MonsterDict.TryGetValue(id, out ret);
		return ret;
	}

	public bool MonsterCheck(int id)
	{
		return MonsterDict.ContainsKey(id);
	}

	/// <summary>
	/// The picture book entry of an album number, or null when there is none.
	/// </summary>
	public df_AlbumMonsterStatus GetAlbumInfo(int albumNo)
	{
		df_AlbumMonsterStatus ret;
		AlbumDict.TryGetValue(albumNo, out ret);
		return ret;
	}

	/// <summary>
	/// The attribute of the first unit drawn with this graphic; 5 (no attribute) when none is.
	/// </summary>
	public int GetAttributeForGraphicID(int graphicId)
	{
		foreach (df_MonsterStatus s in MonsterDict.Values)
		{
			if (s.GraphicID == graphicId)
			{
				return s.Attribute;
			}
		}
		return 5;
	}

	public int[] GetMonsterGraphicIDs()
	{
		List<int> ids = new List<int>();
		foreach (df_MonsterStatus s in MonsterDict.Values)
		{
			if (!ids.Contains(s.GraphicID))
			{
				ids.Add(s.GraphicID);
			}
		}
		return ids.ToArray();
	}

	/// <summary>
	/// The enemy status of an enemy unit master row; its AI is the (command, ai, rnd) triples.
	/// </summary>
	public df_EnemyStatus de_EnemyStatusForUnitMaster(EnemyUnitMasters m)
	{
		df_EnemyStatus s = new df_EnemyStatus();
		s.ID = m.Id;
		s.GraphicID = m.GraphicsClientId;
		s.Attribute = m.AttributeMastersId - 1;
		s.MinHP = m.MinHp;
		s.MaxHP = m.MaxHp;
		s.MinATK = m.MinAttack;
		s.MaxATK = m.MaxAttack;
		s.MinDEF = m.MinDefense;
		s.MaxDEF = m.MaxDefense;
		s.ATKTurnMin = m.AttackTurnMin;
		s.ATKTurnMax = m.AttackTurnMax;
		s.MovePattern = m.MovePattern;
		s.AI_Pattern = new int[]
		{
			m.Command01, m.Ai01, m.Rnd01, m.Command02, m.Ai02, m.Rnd02, m.Command03, m.Ai03, m.Rnd03,
			m.Command04, m.Ai04, m.Rnd04, m.Command05, m.Ai05, m.Rnd05, m.Command06, m.Ai06, m.Rnd06,
			m.Command07, m.Ai07, m.Rnd07, m.Command08, m.Ai08, m.Rnd08, m.Command09, m.Ai09, m.Rnd09,
			m.Command10, m.Ai10, m.Rnd10, m.Command11, m.Ai11, m.Rnd11, m.Command12, m.Ai12, m.Rnd12,
			m.Command13, m.Ai13, m.Rnd13, m.Command14, m.Ai14, m.Rnd14, m.Command15, m.Ai15, m.Rnd15,
			m.Command16, m.Ai16, m.Rnd16, m.Command17, m.Ai17, m.Rnd17, m.Command18, m.Ai18, m.Rnd18,
			m.Command19, m.Ai19, m.Rnd19, m.Command20, m.Ai20, m.Rnd20, m.Command21, m.Ai21, m.Rnd21,
			m.Command22, m.Ai22, m.Rnd22, m.Command23, m.Ai23, m.Rnd23, m.Command24, m.Ai24, m.Rnd24,
			m.Command25, m.Ai25, m.Rnd25, m.Command26, m.Ai26, m.Rnd26, m.Command27, m.Ai27, m.Rnd27,
			m.Command28, m.Ai28, m.Rnd28, m.Command29, m.Ai29, m.Rnd29, m.Command30, m.Ai30, m.Rnd30,
		};
		return s;
	}

	/// <summary>
	/// The status of a tutorial enemy, which has no enemy master: the unit of that ID drawn as an
	/// enemy, with an empty AI program.
	/// </summary>
	public df_EnemyStatus Getdf_EnemyStatus_Dummy(int id)
	{
		df_EnemyStatus s = new df_EnemyStatus();
		df_MonsterStatus m = GetMonsterStatus(id);
		s.ID = id;
		s.GraphicID = (m != null) ? m.GraphicID : id;
		s.Attribute = (m != null) ? m.Attribute : 0;
		s.MinHP = (m != null) ? m.MinHP : 100;
		s.MaxHP = (m != null) ? m.MaxHP : 100;
		s.MinATK = (m != null) ? m.MinATK : 10;
		s.MaxATK = (m != null) ? m.MaxATK : 10;
		s.ATKTurnMin = 2;
		s.ATKTurnMax = 3;
		s.AI_Pattern = new int[0];
		return s;
	}
}
