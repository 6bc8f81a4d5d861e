/*
 * Turns skill rows from master data into skill objects and combines their effects into one result
 * per query. Find*SkillData reads a master row into a PlayerPassiveSkillParam and offsets its kind
 * id by category. A Register* call wraps that data in a PlayerPassiveSkillInfo, which holds the
 * skill object looked up by kind id and a requirement object picked by a switch on the same id.
 * The three GetPlayerPassiveSkill* queries walk the registered list, filter by category and owning
 * unit, and ask the requirement whether the skill applies. Each skill that applies is folded into
 * one SkillResult. Initialize must run before any registration, and ShutdownForStageEnd empties
 * the list between stages.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kind 2035 sets a recovery ratio rather than a multiplier. The query in the manager adds recRatio
/// across skills instead of multiplying it.
/// </summary>
public class PlayerPassiveSkill_002035 : PlayerPassiveSkillBase
{
	public PlayerPassiveSkill_002035(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override int ID
	{
		get
		{
			return 2035;
		}
	}

	/// <summary>
	/// The int parameter is divided by 100f, so the division is done in float. For example,
	/// param[0] = 25 gives recRatio 0.25. Setting bEffective marks the result as coming from an
	/// active skill.
	/// </summary>
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
		int num = 0;
		skillResult.bEffective = true;
		skillResult.recRatio = ppsi.param[num] / 100f;
		return skillResult;
	}
}

public class PlayerPassiveSkill_002036 : PlayerPassiveSkillBase
{
	public PlayerPassiveSkill_002036(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override int ID
	{
		get
		{
			return 2036;
		}
	}

	/// <summary>
	/// Kind 2036 turns param[0] into a bomb multiplier of the form 1 + percent/100. For example, 30
	/// gives 1.3, and 0 leaves a neutral 1.0.
	/// </summary>
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
		int num = 0;
		skillResult.bEffective = true;
		skillResult.bombMul = 1f + ppsi.param[num] / 100f;
		return skillResult;
	}
}

public class PlayerPassiveSkill_002037 : PlayerPassiveSkillBase
{
	public PlayerPassiveSkill_002037(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override int ID
	{
		get
		{
			return 2037;
		}
	}

	/// <summary>
	/// Kind 2037 passes param[0] through unchanged as a whole-number bomb range bonus. The manager
	/// adds this value across skills rather than multiplying it.
	/// </summary>
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
		int num = 0;
		skillResult.bEffective = true;
		skillResult.nBombRangeUp = ppsi.param[num];
		return skillResult;
	}
}

public class PlayerPassiveSkill_002038 : PlayerPassiveSkillBase
{
	public PlayerPassiveSkill_002038(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override int ID
	{
		get
		{
			return 2038;
		}
	}

	/// <summary>
	/// Kinds 2038 to 2043 report false from both of their own check methods. The manager queries
	/// shown here decide whether a skill applies through the requirement object in
	/// PlayerPassiveSkillInfo instead, so these overrides do not gate GetSkillMul there.
	/// </summary>
	public override bool CheckSkillForStage(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	public override bool CheckSkillAfter(TouchColliderInfo[] linkedDrops, PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	/// <summary>
	/// Reads param[1] and param[2] and leaves param[0] unread. The requirement object built for
	/// this kind receives the same param array. For example, param[1] = 50 and param[2] = 20 give
	/// mhpMul 1.5 and atkMul 1.2.
	/// </summary>
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return new SkillAffectResult.SkillResult
		{
			bEffective = true,
			mhpMul = 1f + ppsi.param[1] / 100f,
			atkMul = 1f + ppsi.param[2] / 100f
		};
	}
}

public class PlayerPassiveSkill_002039 : PlayerPassiveSkillBase
{
	public PlayerPassiveSkill_002039(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override int ID
	{
		get
		{
			return 2039;
		}
	}

	public override bool CheckSkillForStage(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	public override bool CheckSkillAfter(TouchColliderInfo[] linkedDrops, PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	/// <summary>
	/// The same percent-to-multiplier pattern as 2038, but it raises attack and recovery. For
	/// example, param[1] = 10 and param[2] = 0 give atkMul 1.1 and recMul 1.0.
	/// </summary>
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return new SkillAffectResult.SkillResult
		{
			bEffective = true,
			atkMul = 1f + ppsi.param[1] / 100f,
			recMul = 1f + ppsi.param[2] / 100f
		};
	}
}

public class PlayerPassiveSkill_002040 : PlayerPassiveSkillBase
{
	public PlayerPassiveSkill_002040(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override int ID
	{
		get
		{
			return 2040;
		}
	}

	public override bool CheckSkillForStage(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	public override bool CheckSkillAfter(TouchColliderInfo[] linkedDrops, PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	/// <summary>
	/// Raises max HP from param[1] and recovery from param[2], each as 1 + value/100.
	/// </summary>
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return new SkillAffectResult.SkillResult
		{
			bEffective = true,
			mhpMul = 1f + ppsi.param[1] / 100f,
			recMul = 1f + ppsi.param[2] / 100f
		};
	}
}

public class PlayerPassiveSkill_002041 : PlayerPassiveSkillBase
{
	public PlayerPassiveSkill_002041(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override int ID
	{
		get
		{
			return 2041;
		}
	}

	public override bool CheckSkillForStage(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	public override bool CheckSkillAfter(TouchColliderInfo[] linkedDrops, PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	/// <summary>
	/// The formula is identical to 2038. The requirement differs: 2041 is mapped to
	/// PlayerPassiveSkillRequirement_003002, while 2038 is mapped to _003001.
	/// </summary>
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return new SkillAffectResult.SkillResult
		{
			bEffective = true,
			mhpMul = 1f + ppsi.param[1] / 100f,
			atkMul = 1f + ppsi.param[2] / 100f
		};
	}
}

public class PlayerPassiveSkill_002042 : PlayerPassiveSkillBase
{
	public PlayerPassiveSkill_002042(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override int ID
	{
		get
		{
			return 2042;
		}
	}

	public override bool CheckSkillForStage(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	public override bool CheckSkillAfter(TouchColliderInfo[] linkedDrops, PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	/// <summary>
	/// The formula is identical to 2039. The switch in RegisterPassiveSkill pairs this kind with
	/// PlayerPassiveSkillRequirement_003002.
	/// </summary>
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return new SkillAffectResult.SkillResult
		{
			bEffective = true,
			atkMul = 1f + ppsi.param[1] / 100f,
			recMul = 1f + ppsi.param[2] / 100f
		};
	}
}

public class PlayerPassiveSkill_002043 : PlayerPassiveSkillBase
{
	public PlayerPassiveSkill_002043(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override int ID
	{
		get
		{
			return 2043;
		}
	}

	public override bool CheckSkillForStage(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	public override bool CheckSkillAfter(TouchColliderInfo[] linkedDrops, PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	/// <summary>
	/// The formula is identical to 2040. The switch in RegisterPassiveSkill pairs this kind with
	/// PlayerPassiveSkillRequirement_003002.
	/// </summary>
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return new SkillAffectResult.SkillResult
		{
			bEffective = true,
			mhpMul = 1f + ppsi.param[1] / 100f,
			recMul = 1f + ppsi.param[2] / 100f
		};
	}
}

/// <summary>
/// Holds one shared skill object per kind id, plus the list of skills registered for the current
/// stage. The list is empty after Initialize and after ShutdownForStageEnd, and in that state every
/// query returns a fresh, untouched SkillResult.
/// </summary>
public class PlayerPassiveSkillManager : AbstractManager<PlayerPassiveSkillManager>
{
	/// <summary>
	/// One registered use of a skill: who owns it, which kind it is, its arguments, and the skill
	/// and requirement objects resolved when it was registered.
	/// </summary>
	public class PlayerPassiveSkillInfo
	{
		/// <summary>
		/// The queries use All as a wildcard. Any other value must equal the entry's m_category
		/// exactly. The Register* helpers only ever store RodLeader, UnitLeader or UnitPassive.
		/// </summary>
		public enum PassiveSkillCategory
		{
			None = 0,
			RodLeader = 1,
			UnitLeader = 2,
			UnitPassive = 3,
			All = 4
		}

		/// <summary>
		/// Which param of the unit (0 = main) a single-value query reads; the bomb power is the main one.
		/// </summary>
		public enum PassiveSkillTypeOne
		{
			BombMul = 0
		}

		/// <summary>
		/// Written only through the unitID setter, which passes the value through HeapMask. Code in
		/// this class reads it back only through the getter.
		/// </summary>
		private int _unitID;

		private int _skillKindId;

		public PassiveSkillCategory m_category;

		/// <summary>
		/// The leader-registration paths store -1 here. The queries resolve this value to a party
		/// index through StagePlayerMonsterManager.
		/// </summary>
		public int unitID
		{
			get
			{
				return HeapEncryptionMasnager.HeapMask(_unitID);
			}
			set
			{
				_unitID = HeapEncryptionMasnager.HeapMask(value);
			}
		}

		/// <summary>
		/// Kind id after the offset applied by the Find*SkillData methods. It keys both the
		/// skill-object lookup and the requirement switch.
		/// </summary>
		public int skillKindId
		{
			get
			{
				return HeapEncryptionMasnager.HeapMask(_skillKindId);
			}
			set
			{
				_skillKindId = HeapEncryptionMasnager.HeapMask(value);
			}
		}

		/// <summary>
		/// Always ten slots, filled from the front by RegisterPassiveSkill. Slots that pParam.args
		/// does not cover stay 0, so a skill that reads past its supplied arguments sees 0.
		/// </summary>
		public int[] param { get; set; }

		/// <summary>
		/// Null when no skill object exists for skillKindId. Each of the three queries skips such
		/// entries.
		/// </summary>
		public PlayerPassiveSkillBase m_passiveSkill { get; set; }

		public PlayerPassiveSkillRequirementBase m_requirement { get; set; }

		public PlayerPassiveSkillInfo()
		{
			param = new int[10];
		}
	}

	public PlayerPassiveSkillEventClass Events { get; set; }

	private PlayerPassiveSkillBase[] Bases { get; set; }

	private Dictionary<int, PlayerPassiveSkillBase> PassiveDict { get; set; }

	/// <summary>
	/// Per-stage registrations, kept in insertion order. Duplicate registrations are kept as
	/// separate entries, so their effects combine twice.
	/// </summary>
	private List<PlayerPassiveSkillInfo> m_PassiveSkillList { get; set; }

	/// <summary>
	/// Builds the lookup in Awake so it is ready before other components' Start methods call the
	/// Register* helpers.
	/// </summary>
	private void Awake()
	{
		Initialize();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Every skill object receives the same Events instance. A new skill class must be added to
	/// Bases, and must also get a case in RegisterPassiveSkill's switch if it needs a requirement
	/// other than the default.
	/// </summary>
	private void Initialize()
	{
		Events = new PlayerPassiveSkillEventClass();
		Bases = new PlayerPassiveSkillBase[]
		{
			new PlayerPassiveSkill_000000(Events),
			new PlayerPassiveSkill_001001(Events),
			new PlayerPassiveSkill_001002(Events),
			new PlayerPassiveSkill_001003(Events),
			new PlayerPassiveSkill_001004(Events),
			new PlayerPassiveSkill_001005(Events),
			new PlayerPassiveSkill_001006(Events),
			new PlayerPassiveSkill_001007(Events),
			new PlayerPassiveSkill_001008(Events),
			new PlayerPassiveSkill_001009(Events),
			new PlayerPassiveSkill_001010(Events),
			new PlayerPassiveSkill_001011(Events),
			new PlayerPassiveSkill_001012(Events),
			new PlayerPassiveSkill_001013(Events),
			new PlayerPassiveSkill_001014(Events),
			new PlayerPassiveSkill_001015(Events),
			new PlayerPassiveSkill_002001(Events),
			new PlayerPassiveSkill_002002(Events),
			new PlayerPassiveSkill_002003(Events),
			new PlayerPassiveSkill_002004(Events),
			new PlayerPassiveSkill_002005(Events),
			new PlayerPassiveSkill_002006(Events),
			new PlayerPassiveSkill_002007(Events),
			new PlayerPassiveSkill_002008(Events),
			new PlayerPassiveSkill_002009(Events),
			new PlayerPassiveSkill_002010(Events),
			new PlayerPassiveSkill_002011(Events),
			new PlayerPassiveSkill_002012(Events),
			new PlayerPassiveSkill_002013(Events),
			new PlayerPassiveSkill_002014(Events),
			new PlayerPassiveSkill_002015(Events),
			new PlayerPassiveSkill_002016(Events),
			new PlayerPassiveSkill_002017(Events),
			new PlayerPassiveSkill_002018(Events),
			new PlayerPassiveSkill_002019(Events),
			new PlayerPassiveSkill_002020(Events),
			new PlayerPassiveSkill_002021(Events),
			new PlayerPassiveSkill_002022(Events),
			new PlayerPassiveSkill_002023(Events),
			new PlayerPassiveSkill_002024(Events),
			new PlayerPassiveSkill_002025(Events),
			new PlayerPassiveSkill_002026(Events),
			new PlayerPassiveSkill_002027(Events),
			new PlayerPassiveSkill_002028(Events),
			new PlayerPassiveSkill_002029(Events),
			new PlayerPassiveSkill_002030(Events),
			new PlayerPassiveSkill_002031(Events),
			new PlayerPassiveSkill_002032(Events),
			new PlayerPassiveSkill_002033(Events),
			new PlayerPassiveSkill_002034(Events),
			new PlayerPassiveSkill_002035(Events),
			new PlayerPassiveSkill_002036(Events),
			new PlayerPassiveSkill_002037(Events),
			new PlayerPassiveSkill_002038(Events),
			new PlayerPassiveSkill_002039(Events),
			new PlayerPassiveSkill_002040(Events),
			new PlayerPassiveSkill_002041(Events),
			new PlayerPassiveSkill_002042(Events),
			new PlayerPassiveSkill_002043(Events)
		};
		PassiveDict = new Dictionary<int, PlayerPassiveSkillBase>();
		for (int i = 0; i < Bases.Length; i++)
		{
			// Dictionary.Add throws ArgumentException on a repeated key, so every entry in Bases
			// must return a distinct ID.
			PassiveDict.Add(Bases[i].ID, Bases[i]);
		}
		m_PassiveSkillList = new List<PlayerPassiveSkillInfo>();
	}

	/// <summary>
	/// Returns null for an unknown ID instead of throwing. RegisterPassiveSkill stores that null,
	/// and the queries later skip it.
	/// </summary>
	public PlayerPassiveSkillBase GetPlayerPassiveSkill(int ID)
	{
		PlayerPassiveSkillBase result = null;
		if (PassiveDict.ContainsKey(ID))
		{
			result = PassiveDict[ID];
		}
		return result;
	}

	/// <summary>
	/// Drops the lookup and the registered list. GetPlayerPassiveSkill and the three queries
	/// dereference these fields, so they cannot be used after this runs.
	/// </summary>
	private void OnDaseroy()
	{
		PassiveDict = null;
		m_PassiveSkillList = null;
	}

	/// <summary>
	/// The skill object is looked up before param is filled, but it is only stored, not called, so
	/// that order has no effect here. The copy loop runs over pParam.args, which holds at most ten
	/// values for param's ten slots.
	/// </summary>
	public void RegisterPassiveSkill(int unitId, PlayerPassiveSkillParam pParam, PlayerPassiveSkillInfo.PassiveSkillCategory category)
	{
		PlayerPassiveSkillInfo playerPassiveSkillInfo = new PlayerPassiveSkillInfo();
		playerPassiveSkillInfo.unitID = unitId;
		playerPassiveSkillInfo.skillKindId = pParam.kind_id;
		playerPassiveSkillInfo.m_passiveSkill = GetPlayerPassiveSkill(playerPassiveSkillInfo.skillKindId);
		for (int i = 0; i < pParam.args.Length; i++)
		{
			playerPassiveSkillInfo.param[i] = pParam.args[i];
		}
		playerPassiveSkillInfo.m_category = category;
		PlayerPassiveSkillRequirementBase playerPassiveSkillRequirementBase;
		// Picks the requirement class from the kind id. Several kinds share one class; for
		// example, 2035, 2036 and 2037 all get _002000, and 2041 gets _003002. Each requirement is
		// built with the owner unit id and the same param array the skill reads.
		switch (playerPassiveSkillInfo.skillKindId)
		{
		case 2007:
		case 2008:
		case 2009:
		case 2034:
		case 2035:
		case 2036:
		case 2037:
		case 1001:
		case 1002:
		case 1003:
		case 1004:
		case 1009:
		case 1010:
		case 1011:
		case 1015:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_002000(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2001:
		case 2002:
		case 2003:
		case 2010:
		case 2038:
		case 2039:
		case 2040:
		case 1005:
		case 1006:
		case 1007:
		case 1008:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_003001(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2004:
		case 2005:
		case 2006:
		case 2011:
		case 2041:
		case 2042:
		case 2043:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_003002(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2012:
		case 2013:
		case 2014:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_002003(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2027:
		case 2031:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_002004(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2028:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_003005(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2029:
		case 2032:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_002006(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2030:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_002007(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 1013:
		case 1014:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_002008(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2015:
		case 2016:
		case 2025:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_000002(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2017:
		case 2018:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_001003(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2019:
		case 2020:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_000004(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2021:
		case 2022:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_000005(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2023:
		case 2024:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_000006(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2026:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_000007(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		case 2033:
		case 1012:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_004001(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		// Any kind id not listed above, including 0 from the fallback data in the Find*SkillData
		// methods, gets the _000000 requirement.
		default:
			playerPassiveSkillRequirementBase = new PlayerPassiveSkillRequirement_000000(playerPassiveSkillInfo.unitID, playerPassiveSkillInfo.param);
			break;
		}
		playerPassiveSkillInfo.m_requirement = playerPassiveSkillRequirementBase;
		// The entry becomes visible to every query immediately and stays until ShutdownForStageEnd
		// clears the list.
		m_PassiveSkillList.Add(playerPassiveSkillInfo);
	}

	/// <summary>
	/// Rod and unit leader skills belong to no unit. The unit id -1 is what each query turns into
	/// the "applies to any target" branch.
	/// </summary>
	public void RegisterRodLeaderSkill(PlayerPassiveSkillParam psParam)
	{
		RegisterPassiveSkill(-1, psParam, PlayerPassiveSkillInfo.PassiveSkillCategory.RodLeader);
	}

	public void RegisterUnitLeaderSkill(PlayerPassiveSkillParam psParam)
	{
		RegisterPassiveSkill(-1, psParam, PlayerPassiveSkillInfo.PassiveSkillCategory.UnitLeader);
	}

	/// <summary>
	/// Only unit passives carry a real unit id. The queries then limit these skills to the party
	/// slot that unit occupies.
	/// </summary>
	public void RegisterUnitPassiveSkill(int unitId, PlayerPassiveSkillParam psParam)
	{
		RegisterPassiveSkill(unitId, psParam, PlayerPassiveSkillInfo.PassiveSkillCategory.UnitPassive);
	}

	/// <summary>
	/// Clears only the per-stage registrations. The kind-id lookup and the shared skill objects
	/// stay in place for the next stage.
	/// </summary>
	public void ShutdownForStageEnd()
	{
		m_PassiveSkillList.Clear();
	}

	/// <summary>
	/// Combines every stat effect that applies to targetUnitIdx. mainsub and the target's
	/// MonsterStatus go to CheckRequirementPlayerUnit, and only entries that pass contribute. If
	/// nothing passes, the fresh SkillResult is returned with bEffective left as constructed.
	/// </summary>
	public SkillAffectResult.SkillResult GetPlayerPassiveSkillMul(int targetUnitIdx, int mainsub, Handler Finish, PlayerPassiveSkillInfo.PassiveSkillCategory category = PlayerPassiveSkillInfo.PassiveSkillCategory.All)
	{
		SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
		for (int i = 0; i < m_PassiveSkillList.Count; i++)
		{
			bool flag = false;
			PlayerPassiveSkillInfo playerPassiveSkillInfo = m_PassiveSkillList[i];
			if (category != PlayerPassiveSkillInfo.PassiveSkillCategory.All && category != playerPassiveSkillInfo.m_category)
			{
				continue;
			}
			// The owner's party slot is looked up on every call, because the same unit id can sit
			// in a different slot between queries.
			int playerUnitIndexByUnitID = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnitIndexByUnitID(playerPassiveSkillInfo.unitID);
			// An index of -1 means the skill is not tied to a party slot, so it applies to any
			// target. Otherwise the owner must be the target itself; for example, a passive owned
			// by slot 2 is ignored when targetUnitIdx is 0.
			if (playerUnitIndexByUnitID != -1 && targetUnitIdx != playerUnitIndexByUnitID)
			{
				continue;
			}
			PlayerPassiveSkillBase playerPassiveSkillBase = playerPassiveSkillInfo.m_passiveSkill;
			PlayerPassiveSkillRequirementBase playerPassiveSkillRequirementBase = playerPassiveSkillInfo.m_requirement;
			if (playerPassiveSkillBase == null)
			{
				continue;
			}
			// The requirement checks the target unit's status, not the owner's. For leader skills
			// there is no owner slot to check.
			StagePlayerMonsterManager.MonsterStatus playerUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(targetUnitIdx);
			flag = playerPassiveSkillRequirementBase.CheckRequirementPlayerUnit(playerUnit, mainsub);
			if (!flag)
			{
				continue;
			}
			SkillAffectResult.SkillResult skillMul = playerPassiveSkillBase.GetSkillMul(playerPassiveSkillInfo);
			// The result records where its effects came from. bLeaderSkill is set for unowned
			// skills, and one bit is set per owning slot.
			if (playerUnitIndexByUnitID == -1)
			{
				skillResult.bLeaderSkill = true;
			}
			else
			{
				// Masking with 0x1F keeps the shift count within 0 to 31 for the int flags. For
				// example, slot 2 sets bit value 4, and slots 0 and 2 together give 5.
				skillResult.ownerUnitFlags |= 1 << (playerUnitIndexByUnitID & 0x1F);
			}
			// Multipliers compound, starting from the value the fresh SkillResult holds. For
			// example, two passing skills with atkMul 1.2 and 1.5 give 1.8 times that start value.
			skillResult.atkMul *= skillMul.atkMul;
			skillResult.recMul *= skillMul.recMul;
			skillResult.mhpMul *= skillMul.mhpMul;
			skillResult.damageReduceMul *= skillMul.damageReduceMul;
			skillResult.bombMul *= skillMul.bombMul;
			skillResult.coinMul *= skillMul.coinMul;
			skillResult.bUndead |= skillMul.bUndead;
			// Range, ratio and turn fields are summed instead. For example, recRatio values of
			// 0.25 and 0.10 from two skills give 0.35.
			skillResult.nBombRangeUp += skillMul.nBombRangeUp;
			skillResult.recRatio += skillMul.recRatio;
			skillResult.recRatioByDamage += skillMul.recRatioByDamage;
			skillResult.startSkillTurn += skillMul.startSkillTurn;
			// The loop bound comes from the accumulator's array, so each skill's
			// pRejectStatusRatios must have at least that many entries.
			for (int j = 0; j < skillResult.pRejectStatusRatios.Length; j++)
			{
				skillResult.pRejectStatusRatios[j] += skillMul.pRejectStatusRatios[j];
			}
			skillResult.bEffective = true;
		}
		return skillResult;
	}

	/// <summary>
	/// Runs after a move, for actionUnit. It uses CheckRequirementAfter with the linked drops and
	/// the skill's GetSkillAfter, and it combines only the attack, recovery and bomb multipliers.
	/// </summary>
	public SkillAffectResult.SkillResult GetPlayerPassiveSkillsAfter(int actionUnit, int mainsub, TouchColliderInfo[] linkedDrops, Handler Finish, PlayerPassiveSkillInfo.PassiveSkillCategory category = PlayerPassiveSkillInfo.PassiveSkillCategory.All)
	{
		SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
		for (int i = 0; i < m_PassiveSkillList.Count; i++)
		{
			bool flag = false;
			PlayerPassiveSkillInfo playerPassiveSkillInfo = m_PassiveSkillList[i];
			if (category != PlayerPassiveSkillInfo.PassiveSkillCategory.All && category != playerPassiveSkillInfo.m_category)
			{
				continue;
			}
			int playerUnitIndexByUnitID = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnitIndexByUnitID(playerPassiveSkillInfo.unitID);
			if (playerUnitIndexByUnitID != -1 && actionUnit != playerUnitIndexByUnitID)
			{
				continue;
			}
			PlayerPassiveSkillBase playerPassiveSkillBase = playerPassiveSkillInfo.m_passiveSkill;
			PlayerPassiveSkillRequirementBase playerPassiveSkillRequirementBase = playerPassiveSkillInfo.m_requirement;
			if (playerPassiveSkillBase == null)
			{
				continue;
			}
			StagePlayerMonsterManager.MonsterStatus playerUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(actionUnit);
			// linkedDrops goes only to the requirement. The skill's GetSkillAfter receives the
			// info entry alone.
			flag = playerPassiveSkillRequirementBase.CheckRequirementAfter(playerUnit, mainsub, linkedDrops);
			if (!flag)
			{
				continue;
			}
			SkillAffectResult.SkillResult skillAfter = playerPassiveSkillBase.GetSkillAfter(playerPassiveSkillInfo);
			if (playerUnitIndexByUnitID == -1)
			{
				skillResult.bLeaderSkill = true;
			}
			else
			{
				skillResult.ownerUnitFlags |= 1 << (playerUnitIndexByUnitID & 0x1F);
			}
			skillResult.atkMul *= skillAfter.atkMul;
			skillResult.recMul *= skillAfter.recMul;
			skillResult.bombMul *= skillAfter.bombMul;
			skillResult.bEffective = true;
		}
		return skillResult;
	}

	/// <summary>
	/// Runs when an enemy attacks targetUnitIdx. The enemy is passed to CheckRequirementVsEnemy,
	/// and only the defensive fields of GetSkillMul are kept.
	/// </summary>
	public SkillAffectResult.SkillResult GetPlayerPassiveSkillMulForEnemyAttack(int targetUnitIdx, int mainsub, WavEnemyManager.EnemyStatus enemy, Handler Finish, PlayerPassiveSkillInfo.PassiveSkillCategory category = PlayerPassiveSkillInfo.PassiveSkillCategory.All)
	{
		SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
		for (int i = 0; i < m_PassiveSkillList.Count; i++)
		{
			bool flag = false;
			PlayerPassiveSkillInfo playerPassiveSkillInfo = m_PassiveSkillList[i];
			if (category != PlayerPassiveSkillInfo.PassiveSkillCategory.All && category != playerPassiveSkillInfo.m_category)
			{
				continue;
			}
			int playerUnitIndexByUnitID = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnitIndexByUnitID(playerPassiveSkillInfo.unitID);
			if (playerUnitIndexByUnitID != -1 && targetUnitIdx != playerUnitIndexByUnitID)
			{
				continue;
			}
			PlayerPassiveSkillBase playerPassiveSkillBase = playerPassiveSkillInfo.m_passiveSkill;
			PlayerPassiveSkillRequirementBase playerPassiveSkillRequirementBase = playerPassiveSkillInfo.m_requirement;
			if (playerPassiveSkillBase == null)
			{
				continue;
			}
			StagePlayerMonsterManager.MonsterStatus playerUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(targetUnitIdx);
			flag = playerPassiveSkillRequirementBase.CheckRequirementVsEnemy(playerUnit, mainsub, enemy);
			if (!flag)
			{
				continue;
			}
			SkillAffectResult.SkillResult skillMul = playerPassiveSkillBase.GetSkillMul(playerPassiveSkillInfo);
			if (playerUnitIndexByUnitID == -1)
			{
				skillResult.bLeaderSkill = true;
			}
			else
			{
				skillResult.ownerUnitFlags |= 1 << (playerUnitIndexByUnitID & 0x1F);
			}
			// damageReduceMul compounds by multiplication, and bUndead is ORed, so it becomes true
			// if any passing skill sets it. Other fields of skillMul are ignored here.
			skillResult.damageReduceMul *= skillMul.damageReduceMul;
			skillResult.bUndead |= skillMul.bUndead;
			skillResult.bEffective = true;
		}
		return skillResult;
	}

	/// <summary>
	/// Searches the passive-skill master rows for skillId. The loop does not stop at the first hit,
	/// so if Ids repeat, the last matching row wins.
	/// </summary>
	public PlayerPassiveSkillParam FindPassiveSkillData(int skillId)
	{
		PlayerPassiveSkillParam playerPassiveSkillParam = null;
		PassiveSkillMasters[] passiveSkillMasters = AbstractManager<MasterDataManager>.GetInstance().GetPassiveSkillMasters();
		for (int i = 0; i < passiveSkillMasters.Length; i++)
		{
			if (skillId == passiveSkillMasters[i].Id)
			{
				PassiveSkillMasters skillData = passiveSkillMasters[i];
				playerPassiveSkillParam = new PlayerPassiveSkillParam(skillData);
			}
		}
		// When no row matches, the method returns a placeholder with id 999 and kind 0. Its name
		// and description embed the ID padded to at least three digits, so 5 becomes "005" and
		// 1234 stays "1234".
		if (playerPassiveSkillParam == null)
		{
			string name = "（" + skillId.ToString("000") + " スキルＩＤエラー）";
			string desc = "（" + skillId.ToString("000") + " マスターに存在しないスキルＩＤ）";
			playerPassiveSkillParam = new PlayerPassiveSkillParam(999, name, desc, 0, 0);
		}
		// Raw kind ids from 1 to 999 move into the 1000 range for unit passives; for example, 12
		// becomes 1012. Kind 0 and ids already at 1000 or above are left unchanged.
		if (playerPassiveSkillParam.kind_id != 0 && playerPassiveSkillParam.kind_id < 1000)
		{
			playerPassiveSkillParam.kind_id += 1000;
		}
		return playerPassiveSkillParam;
	}

	/// <summary>
	/// Same lookup and fallback as FindPassiveSkillData, but over the rod leader rows.
	/// </summary>
	public PlayerPassiveSkillParam FindLeaderSkillData(int skillId)
	{
		PlayerPassiveSkillParam playerPassiveSkillParam = null;
		RodLeaderSkillMasters[] rodLeaderSkillMasters = AbstractManager<MasterDataManager>.GetInstance().GetRodLeaderSkillMasters();
		for (int i = 0; i < rodLeaderSkillMasters.Length; i++)
		{
			if (skillId == rodLeaderSkillMasters[i].Id)
			{
				RodLeaderSkillMasters skillData = rodLeaderSkillMasters[i];
				playerPassiveSkillParam = new PlayerPassiveSkillParam(skillData);
			}
		}
		if (playerPassiveSkillParam == null)
		{
			string name = "（" + skillId.ToString("000") + " スキルＩＤエラー）";
			string desc = "（" + skillId.ToString("000") + " マスターに存在しないスキルＩＤ）";
			playerPassiveSkillParam = new PlayerPassiveSkillParam(999, name, desc, 0, 0);
		}
		// Leader kinds move into the 2000 range instead; for example, 35 becomes 2035. This range
		// is what separates leader kinds from passive kinds in the lookup and the switch.
		if (playerPassiveSkillParam.kind_id != 0 && playerPassiveSkillParam.kind_id < 1000)
		{
			playerPassiveSkillParam.kind_id += 2000;
		}
		return playerPassiveSkillParam;
	}

	/// <summary>
	/// Reads the unit leader rows, which share the RodLeaderSkillMasters type. It applies the same
	/// 2000 offset, so unit and rod leader kinds share one id space.
	/// </summary>
	public PlayerPassiveSkillParam FindUnitLeaderSkillData(int skillId)
	{
		PlayerPassiveSkillParam playerPassiveSkillParam = null;
		RodLeaderSkillMasters[] unitLeaderSkillMasters = AbstractManager<MasterDataManager>.GetInstance().GetUnitLeaderSkillMasters();
		for (int i = 0; i < unitLeaderSkillMasters.Length; i++)
		{
			if (skillId == unitLeaderSkillMasters[i].Id)
			{
				RodLeaderSkillMasters skillData = unitLeaderSkillMasters[i];
				playerPassiveSkillParam = new PlayerPassiveSkillParam(skillData);
			}
		}
		if (playerPassiveSkillParam == null)
		{
			string name = "（" + skillId.ToString("000") + " スキルＩＤエラー）";
			string desc = "（" + skillId.ToString("000") + " マスターに存在しないスキルＩＤ）";
			playerPassiveSkillParam = new PlayerPassiveSkillParam(999, name, desc, 0, 0);
		}
		if (playerPassiveSkillParam.kind_id != 0 && playerPassiveSkillParam.kind_id < 1000)
		{
			playerPassiveSkillParam.kind_id += 2000;
		}
		return playerPassiveSkillParam;
	}
}

/// <summary>
/// The single instance created in Initialize is handed to every skill object.
/// </summary>
public class PlayerPassiveSkillEventClass
{
	private HandlerSetStoneMap SetDropMap;
}

/// <summary>
/// Carries a skill's id, texts, kind and raw arguments from master data into RegisterPassiveSkill.
/// </summary>
public class PlayerPassiveSkillParam
{
	/// <summary>
	/// Like _kind_id, this field is written through HeapMask in its setter and read through
	/// HeapMask in its getter.
	/// </summary>
	private int _id;

	private int _kind_id;

	public int id
	{
		get
		{
			return HeapEncryptionMasnager.HeapMask(_id);
		}
		set
		{
			_id = HeapEncryptionMasnager.HeapMask(value);
		}
	}

	public string name { get; set; }

	public string desc { get; set; }

	public int kind_id
	{
		get
		{
			return HeapEncryptionMasnager.HeapMask(_kind_id);
		}
		set
		{
			_kind_id = HeapEncryptionMasnager.HeapMask(value);
		}
	}

	/// <summary>
	/// The length depends on the constructor: 10, 9, 3, 2 or 1. RegisterPassiveSkill copies exactly
	/// args.Length values.
	/// </summary>
	public int[] args { get; set; }

	public PlayerPassiveSkillParam()
	{
		args = new int[10];
	}

	/// <summary>
	/// string.Copy gives the texts their own string instances, separate from the master row's. All
	/// nine argument columns are copied in order into args[0] to args[8].
	/// </summary>
	public PlayerPassiveSkillParam(PassiveSkillMasters ppsmd)
	{
		id = ppsmd.Id;
		name = string.Copy(ppsmd.Name);
		desc = string.Copy(ppsmd.SkillDescription);
		kind_id = ppsmd.SkillTypeNo;
		args = new int[9];
		args[0] = ppsmd.Args01;
		args[1] = ppsmd.Args02;
		args[2] = ppsmd.Args03;
		args[3] = ppsmd.Args04;
		args[4] = ppsmd.Args05;
		args[5] = ppsmd.Args06;
		args[6] = ppsmd.Args07;
		args[7] = ppsmd.Args08;
		args[8] = ppsmd.Args09;
	}

	/// <summary>
	/// Same layout as the passive constructor. Leader rows supply TypeNo and Explain in place of
	/// SkillTypeNo and SkillDescription.
	/// </summary>
	public PlayerPassiveSkillParam(RodLeaderSkillMasters lsmd)
	{
		id = lsmd.Id;
		name = string.Copy(lsmd.Name);
		desc = string.Copy(lsmd.Explain);
		kind_id = lsmd.TypeNo;
		args = new int[9];
		args[0] = lsmd.Args01;
		args[1] = lsmd.Args02;
		args[2] = lsmd.Args03;
		args[3] = lsmd.Args04;
		args[4] = lsmd.Args05;
		args[5] = lsmd.Args06;
		args[6] = lsmd.Args07;
		args[7] = lsmd.Args08;
		args[8] = lsmd.Args09;
	}

	/// <summary>
	/// For skills defined in code instead of master data. Only the given arguments exist in args;
	/// RegisterPassiveSkill pads the rest of param with zeros.
	/// </summary>
	public PlayerPassiveSkillParam(int Id, string Name, string Desc, int Kind_id, int arg1, int arg2, int arg3)
	{
		id = Id;
		name = Name;
		desc = Desc;
		kind_id = Kind_id;
		args = new int[3];
		args[0] = arg1;
		args[1] = arg2;
		args[2] = arg3;
	}

	public PlayerPassiveSkillParam(int Id, string Name, string Desc, int Kind_id, int arg1, int arg2)
	{
		id = Id;
		name = Name;
		desc = Desc;
		kind_id = Kind_id;
		args = new int[2];
		args[0] = arg1;
		args[1] = arg2;
	}

	public PlayerPassiveSkillParam(int Id, string Name, string Desc, int Kind_id, int arg1)
	{
		id = Id;
		name = Name;
		desc = Desc;
		kind_id = Kind_id;
		args = new int[1];
		args[0] = arg1;
	}

	/// <summary>
	/// The overloads without a name store string.Empty rather than null in name.
	/// </summary>
	public PlayerPassiveSkillParam(int Id, string Desc, int Kind_id, int arg1, int arg2)
	{
		id = Id;
		name = string.Empty;
		desc = Desc;
		kind_id = Kind_id;
		args = new int[2];
		args[0] = arg1;
		args[1] = arg2;
	}

	public PlayerPassiveSkillParam(int Id, string Desc, int Kind_id, int arg1)
	{
		id = Id;
		name = string.Empty;
		desc = Desc;
		kind_id = Kind_id;
		args = new int[1];
		args[0] = arg1;
	}
}
