using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The party in battle: its units in board order, the attacking unit, the skill points and the
/// health statuses of each unit. The units' passive, leader and bomb skills are registered here
/// as each unit is set up.
/// </summary>
public class StagePlayerMonsterManager : AbstractManager<StagePlayerMonsterManager>
{
	/// <summary>
	/// Statuses a unit can carry. Values 1 to 5 are the disturbing stone types that cause them.
	/// </summary>
	[System.Xml.Serialization.XmlType("PlayerHealthStatusKind")]	// the resume save also holds WavEnemyManager.HealthStatusKind
	public enum HealthStatusKind
	{
		None = 0,
		Bougai = 1,
		Poison = 2,
		Paralyze = 3,
		Lock = 4,
		Wall = 5,
		ActiveSkip = 6,
		Count,
	}

	public class HealthStatusInfo
	{
		public HealthStatusKind m_kind;
		public int m_turnCount;
		public int m_iVal;		// damage per turn
		public float m_fVal;	// ratio
		public bool m_locked;	// a turn was already cured off this turn
	}

	public class MonsterStatus
	{
		public class UnitParam
		{
			public int atk;
			public int rec;
			public int mhp;
			public int bombpow;
			public int attr;
			public int type;

			public UnitParam(MonsterStatusInfo info, bool sub)
			{
				atk = sub ? info.NowAllATKSub() : info.NowAllATK();
				rec = sub ? info.NowAllRECSub() : info.NowAllREC();
				mhp = sub ? info.NowAllHPSub() : info.NowAllHP();
				bombpow = sub ? info.NowBOMBPOWSub() : info.NowBOMBPOW();
				attr = info.baseStatus.Attribute;
				type = info.baseStatus.AttackType;
			}
		}

		public int m_unitIdx;
		public StageMonsterInfo m_statusInfo;
		public PlayerMonsterController Controller;
		public UnitParam mainParam;
		public UnitParam subParam;
		public bool existing;

		public int skillTurnPoint;
		public int skillTurnMax;
		public bool bSkillTurnMax;
		public int attackSkillPoint;

		public bool bMainAttackAttending;
		public bool bSubAttackAttending;

		public HealthStatusInfo[] healthStatusData;

		public MonsterStatus(StageMonsterInfo info, int idx)
		{
			m_unitIdx = idx;
			m_statusInfo = info;
			Controller = info.MonsterObjectRoot.GetComponent<PlayerMonsterController>();
			existing = info.MainInfo != null;
			if (info.MainInfo != null)
			{
				mainParam = new UnitParam(info.MainInfo, false);
				skillTurnMax = info.MainInfo.GetActiveSkillCost();
			}
			if (info.SubInfo != null)
			{
				subParam = new UnitParam(info.SubInfo, true);
			}
			healthStatusData = new HealthStatusInfo[(int)HealthStatusKind.Count];
			for (int i = 0; i < healthStatusData.Length; i++)
			{
				healthStatusData[i] = new HealthStatusInfo();
				healthStatusData[i].m_kind = (HealthStatusKind)i;
			}
		}

		/// <summary>
		/// The unit's frame on the board.
		/// </summary>
		public GameObject Object
		{
			get { return m_statusInfo.MonsterFrame_Normal; }
		}

		/// <summary>
		/// The unit's frame while it attacks.
		/// </summary>
		public GameObject AttackObject
		{
			get { return m_statusInfo.MonsterFrame_Attack; }
		}

		public Vector3 GetUnitPos()
		{
			return Controller.GetUnitPos();
		}

		public void SetMainAttackAttending()
		{
			bMainAttackAttending = true;
		}

		public void SetSubAttackAttending()
		{
			bSubAttackAttending = true;
		}

		/// <summary>
		/// A status counts while it has turns left; a paralysis already taken down this turn counts
		/// only when bIncludeLocked is set.
		/// </summary>
		public bool HealthStatusCheck(HealthStatusKind kind, bool bIncludeLocked = false)
		{
			HealthStatusInfo info = healthStatusData[(int)kind];
			return info.m_turnCount > 0 && (bIncludeLocked || !info.m_locked);
		}

		public bool IsHealthStatusParalyzed()
		{
			return healthStatusData[(int)HealthStatusKind.Paralyze].m_turnCount > 0;
		}

		/// <summary>
		/// Puts a status on the unit for turnCnt turns unless the unit's passive skills reject it.
		/// Finish is called when the effect has played; returns whether the status took.
		/// </summary>
		public bool HealthStatusAffect(HealthStatusKind kind, int turnCnt, float ratio, int damage, string effName, Handler Finish)
		{
			SkillAffectResult.SkillResult res = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(m_unitIdx, 0, () => { });
			float reject = (int)kind < res.pRejectStatusRatios.Length ? res.pRejectStatusRatios[(int)kind] : 0f;
			if (reject > 0f && UnityEngine.Random.value < reject)
			{
				Finish();
				return false;
			}
			HealthStatusInfo info = healthStatusData[(int)kind];
			info.m_turnCount = Mathf.Max(info.m_turnCount, turnCnt);
			info.m_iVal = damage;
			info.m_fVal = ratio;
			HealthStatusViewIcon(kind, true);
			PlayEffect(effName, Finish);
			return true;
		}

		/// <summary>
		/// Cures a status; returns false (and does not call Finish) when the unit does not have it.
		/// </summary>
		public bool HealthStatusRecover(HealthStatusKind kind, string effName, Handler Finish)
		{
			if (healthStatusData[(int)kind].m_turnCount <= 0)
			{
				return false;
			}
			HealthStatusClear(kind);
			PlayEffect(effName, Finish);
			return true;
		}

		private void PlayEffect(string effName, Handler Finish)
		{
			if (effName != null && effName.Length > 0)
			{
				AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit(this, effName, Finish);
			}
			else
			{
				Finish();
			}
		}

		public void HealthStatusClear(HealthStatusKind kind)
		{
			HealthStatusInfo info = healthStatusData[(int)kind];
			info.m_turnCount = 0;
			info.m_iVal = 0;
			info.m_fVal = 0f;
			info.m_locked = false;
			HealthStatusViewIcon(kind, false);
		}

		public void HealthStatusAddCount(HealthStatusKind kind, int count)
		{
			healthStatusData[(int)kind].m_turnCount += count;
		}

		/// <summary>
		/// One turn passes for a status: poison hurts the party, and a status at no turns ends.
		/// </summary>
		public void HealthStatusProcessTurn(HealthStatusKind kind)
		{
			HealthStatusInfo info = healthStatusData[(int)kind];
			if (info.m_turnCount <= 0)
			{
				return;
			}
			if (kind == HealthStatusKind.Poison && info.m_iVal > 0)
			{
				AbstractManager<StagePlayerManager>.GetInstance().PoisonDamage(info.m_iVal);
			}
			info.m_turnCount--;
			if (info.m_turnCount <= 0)
			{
				HealthStatusClear(kind);
			}
		}

		public void HealthStatusViewIcon(HealthStatusKind kind, bool view)
		{
			if (kind == HealthStatusKind.Paralyze)
			{
				if (view)
				{
					HealthStatusDispParalyzeEffect(true);
				}
				else
				{
					HealthStatusHideParalyzeEffect();
				}
			}
		}

		/// <summary>
		/// A paralysed unit is shown darkened.
		/// </summary>
		public void HealthStatusDispParalyzeEffect(bool flg)
		{
			if (flg && IsHealthStatusParalyzed() && Controller != null && Controller.AttackFrameModel != null)
			{
				Controller.SetColorOfNormalStatus(new Color(0.5f, 0.5f, 0.5f, 1f));
			}
		}

		public void HealthStatusHideParalyzeEffect()
		{
			if (Controller != null && Controller.AttackFrameModel != null)
			{
				Controller.SetColorOfNormalStatus(Color.white);
			}
		}
	}

	private List<MonsterStatus> m_Units = new List<MonsterStatus>();

	private GameObject[] m_CutinAnchors;

	private int m_AttackUnitIdx = -1;

	/// <summary>
	/// Index of the attacking (rightmost) unit, -1 before the first turn.
	/// </summary>
	public int AttackUnitIdx
	{
		get { return m_AttackUnitIdx; }
	}

	public void ClearPlayerMonsters()
	{
		m_Units.Clear();
		m_AttackUnitIdx = -1;
	}

	/// <summary>
	/// Adds a unit of the party (kept in the order of the unit IDs, as the bodies may load in any
	/// order) and registers its passive and bomb skills. The helper's species passive acts as the
	/// unit leader skill of the whole party.
	/// </summary>
	public void SetPlayerMonster(StageMonsterInfo info)
	{
		int idx = 0;
		while (idx < m_Units.Count && m_Units[idx].m_statusInfo.UnitID < info.UnitID)
		{
			idx++;
		}
		MonsterStatus unit = new MonsterStatus(info, idx);
		m_Units.Insert(idx, unit);
		for (int i = idx + 1; i < m_Units.Count; i++)
		{
			m_Units[i].m_unitIdx = i;
		}

		if (unit.Controller != null)
		{
			unit.Controller.FrameModel = info.MonsterFrame_Normal.GetComponent<PlayerUnitFrameModel>();
			unit.Controller.AttackFrameModel = info.MonsterFrame_Attack.GetComponent<PlayerUnitAttackFrameModel>();
			unit.Controller.UnitMonster = info.MonsterBody != null ? info.MonsterBody.GetComponent<tk2dSprite>() : null;
			unit.Controller.ThumbnailMonster = info.MonsterThumbnail.GetComponent<tk2dSprite>();
		}
		if (!unit.existing)
		{
			return;
		}

		PlayerPassiveSkillManager passive = AbstractManager<PlayerPassiveSkillManager>.GetInstance();
		UnitMonsterStatusInfo helperInfo = AbstractManager<PlayerInfoManager>.GetInstance().GetHelperStatus();
		bool helper = helperInfo != null && helperInfo.Main != null && helperInfo.Main.MonsterStatus == info.MainInfo;
		MonsterStatusInfo[] infos = new MonsterStatusInfo[] { info.MainInfo, info.SubInfo };
		for (int m = 0; m < infos.Length; m++)
		{
			if (infos[m] == null)
			{
				continue;
			}
			int[] ids = infos[m].PassiveSkillID();
			for (int i = 0; i < ids.Length; i++)
			{
				PlayerPassiveSkillParam param = passive.FindPassiveSkillData(ids[i]);
				if (param.kind_id <= 0)
				{
					continue;
				}
				if (helper && m == 0 && ids[i] == infos[m].baseStatus.PassiveSkillID)
				{
					passive.RegisterUnitLeaderSkill(param);
				}
				else
				{
					passive.RegisterUnitPassiveSkill(info.UnitID, param);
				}
			}
		}

		// A BomSkillID of 0 means the unit has no bomb skill.
		if (info.MainInfo.baseStatus.BomSkillID != 0)
		{
			PlayerBombSkillParam bomb = AbstractManager<PlayerBombSkillManager>.GetInstance().FindSkillData(info.MainInfo.baseStatus.BomSkillID);
			AbstractManager<BomSkillManager>.GetInstance().RegistBombSkill(info.UnitID, bomb);
		}
	}

	/// <summary>
	/// After the units are placed: frames, gauges and touch events, and unit 0 attacks first.
	/// </summary>
	public void Initialize2()
	{
		for (int i = 0; i < m_Units.Count; i++)
		{
			MonsterStatus unit = m_Units[i];
			if (unit.Controller == null || unit.Controller.FrameModel == null)
			{
				continue;
			}
			if (unit.existing)
			{
				unit.Controller.SetAttribute(unit.mainParam.attr);
			}
			unit.Controller.StoreUnitPosition();
			unit.Controller.SetupSkillGauge(i);
			unit.Controller.StartupTouchEvents();
			unit.Controller.SetSkillPoint(unit.skillTurnPoint, unit.skillTurnMax, false);
		}
		SetAttackUnit(0);
	}

	public int GetPlayerMonstersCount()
	{
		return m_Units.Count;
	}

	public MonsterStatus GetPlayerMonster(int idx)
	{
		return (idx >= 0 && idx < m_Units.Count) ? m_Units[idx] : null;
	}

	public MonsterStatus GetPlayerUnit(int idx)
	{
		return GetPlayerMonster(idx);
	}

	public MonsterStatus GetAttackUnit()
	{
		return GetPlayerMonster(m_AttackUnitIdx);
	}

	public bool IsAttackUnit(int idx)
	{
		return idx != -1 && idx == m_AttackUnitIdx;
	}

	public int GetPlayerUnitIndexByUnitID(int unitID)
	{
		for (int i = 0; i < m_Units.Count; i++)
		{
			if (m_Units[i].m_statusInfo.UnitID == unitID)
			{
				return i;
			}
		}
		return -1;
	}

	public MonsterStatus GetPlayerMonsterByUnitID(int unitID)
	{
		return GetPlayerMonster(GetPlayerUnitIndexByUnitID(unitID));
	}

	/// <summary>
	/// Makes unit idx the attacking unit (-1: none) and shows it in attack mode.
	/// </summary>
	public void SetAttackUnit(int idx)
	{
		MonsterStatus before = GetAttackUnit();
		if (before != null && before.Controller != null && before.Controller.AttackFrameModel != null)
		{
			before.Controller.StopAttackWait();
		}
		m_AttackUnitIdx = (idx >= 0 && idx < m_Units.Count) ? idx : -1;
		MonsterStatus unit = GetAttackUnit();
		if (unit != null && unit.Controller != null && unit.Controller.AttackFrameModel != null)
		{
			CheckMonsterAttackMode();
			unit.Controller.StartAttackWait();
		}
	}

	/// <summary>
	/// The next unit (to the left, wrapping) attacks, unless the attacking unit has an active
	/// skip left, which is used up instead.
	/// </summary>
	public void ShiftAttackUnitP()
	{
		MonsterStatus unit = GetAttackUnit();
		if (unit != null && unit.healthStatusData[(int)HealthStatusKind.ActiveSkip].m_turnCount > 0)
		{
			unit.healthStatusData[(int)HealthStatusKind.ActiveSkip].m_turnCount--;
			return;
		}
		SetAttackUnit(NextAttackUnitIdx());
	}

	/// <summary>
	/// Moves the attack to the next unit without the frame animations.
	/// </summary>
	public void ShiftAttackUnitPWithoutChangingActive()
	{
		m_AttackUnitIdx = NextAttackUnitIdx();
	}

	private int NextAttackUnitIdx()
	{
		if (m_Units.Count == 0)
		{
			return -1;
		}
		int idx = m_AttackUnitIdx;
		for (int i = 0; i < m_Units.Count; i++)
		{
			idx = (idx + 1) % m_Units.Count;
			if (m_Units[idx].existing)
			{
				return idx;
			}
		}
		return m_AttackUnitIdx;
	}

	/// <summary>
	/// Swaps the places of two units in the party.
	/// </summary>
	public void ChangeUnitPlacement(int idxA, int idxB)
	{
		MonsterStatus a = m_Units[idxA];
		m_Units[idxA] = m_Units[idxB];
		m_Units[idxB] = a;
		m_Units[idxA].m_unitIdx = idxA;
		m_Units[idxB].m_unitIdx = idxB;
		// The frames' touch events report the unit index.
		m_Units[idxA].Controller.SetupSkillGauge(idxA);
		m_Units[idxB].Controller.SetupSkillGauge(idxB);
	}

	/// <summary>
	/// Unit indices of the units present; with bExcludeParalyzed, paralysed units are left out.
	/// </summary>
	public List<int> GetPlayerUnitList(bool bExcludeParalyzed)
	{
		List<int> ret = new List<int>();
		for (int i = 0; i < m_Units.Count; i++)
		{
			if (m_Units[i].existing && !(bExcludeParalyzed && m_Units[i].IsHealthStatusParalyzed()))
			{
				ret.Add(i);
			}
		}
		return ret;
	}

	/// <summary>
	/// Units whose main (or, with bIncludeSub, sub) attribute is attr.
	/// </summary>
	public List<int> GetPlayerUnitListByAttr(int attr, bool bIncludeSub)
	{
		List<int> ret = new List<int>();
		for (int i = 0; i < m_Units.Count; i++)
		{
			MonsterStatus u = m_Units[i];
			if ((u.mainParam != null && u.mainParam.attr == attr) || (bIncludeSub && u.subParam != null && u.subParam.attr == attr))
			{
				ret.Add(i);
			}
		}
		return ret;
	}

	/// <summary>
	/// Units whose main (or, with bIncludeSub, sub) attack type is type.
	/// </summary>
	public List<int> GetPlayerUnitListByType(int type, bool bIncludeSub)
	{
		List<int> ret = new List<int>();
		for (int i = 0; i < m_Units.Count; i++)
		{
			MonsterStatus u = m_Units[i];
			if ((u.mainParam != null && u.mainParam.type == type) || (bIncludeSub && u.subParam != null && u.subParam.type == type))
			{
				ret.Add(i);
			}
		}
		return ret;
	}

	/// <summary>
	/// Unit IDs of the units whose main attribute is the colour's.
	/// </summary>
	public int[] GetSameColorUnitCount(DropFactory.DropColor color)
	{
		int attr = AbstractManager<StagePlayerManager>.GetInstance().ConvertDropColorToAttribute(color);
		List<int> ret = new List<int>();
		for (int i = 0; i < m_Units.Count; i++)
		{
			if (m_Units[i].mainParam != null && m_Units[i].mainParam.attr == attr)
			{
				ret.Add(m_Units[i].m_statusInfo.UnitID);
			}
		}
		return ret.ToArray();
	}

	public HealthStatusKind ConvertStoneTypeToPlayerHealthStatus(DropFactory.StoneType type)
	{
		if (type == DropFactory.StoneType.Normal)
		{
			return HealthStatusKind.None;
		}
		return (HealthStatusKind)(int)type;
	}

	public void ClearAttackAttending()
	{
		for (int i = 0; i < m_Units.Count; i++)
		{
			m_Units[i].bMainAttackAttending = false;
			m_Units[i].bSubAttackAttending = false;
		}
	}

	/// <summary>
	/// Marks the units whose main or sub attribute is attr as joining the attack.
	/// </summary>
	public bool SetAttackAttendingByAttr(int attr)
	{
		bool ret = false;
		for (int i = 0; i < m_Units.Count; i++)
		{
			MonsterStatus u = m_Units[i];
			if (u.mainParam != null && u.mainParam.attr == attr)
			{
				u.SetMainAttackAttending();
				ret = true;
			}
			if (u.subParam != null && u.subParam.attr == attr)
			{
				u.SetSubAttackAttending();
				ret = true;
			}
		}
		return ret;
	}

	/// <summary>
	/// Shows the units that attack with the touched stones in attack mode and the others normal.
	/// </summary>
	public void CheckMonsterAttackMode(TouchColliderInfo[] touchList)
	{
		if (GetAttackUnit() == null)
		{
			return;
		}
		List<MonsterStatus> attackers = AbstractManager<StagePlayerManager>.GetInstance().GenerateAttackUnitList(touchList);
		for (int i = 0; i < m_Units.Count; i++)
		{
			m_Units[i].m_statusInfo.SetActive(!attackers.Contains(m_Units[i]));
		}
	}

	public void CheckMonsterAttackMode()
	{
		CheckMonsterAttackMode(new TouchColliderInfo[0]);
	}

	public void ActiveEffectOff()
	{
		for (int i = 0; i < m_Units.Count; i++)
		{
			if (m_Units[i].Controller != null)
			{
				m_Units[i].Controller.ActiveEffectOff();
			}
		}
	}

	public void StopAttackWaitAnim()
	{
		MonsterStatus unit = GetAttackUnit();
		if (unit != null && unit.Controller != null)
		{
			unit.Controller.StopAttackWait();
		}
	}

	public void SetBaseColor(int idx, Color color)
	{
		GetPlayerUnit(idx).Controller.SetColorOfNormalStatus(color);
	}

	public void SetupCutinPos(GameObject[] anchors)
	{
		m_CutinAnchors = anchors;
	}

	/// <summary>
	/// Adds skill points to a unit, up to the cost of its active skill.
	/// </summary>
	public void AddSkillPoint(int idx, int point, bool bChanging)
	{
		MonsterStatus unit = GetPlayerUnit(idx);
		if (unit == null || !unit.existing)
		{
			return;
		}
		bool wasMax = unit.bSkillTurnMax;
		unit.skillTurnPoint = Mathf.Clamp(unit.skillTurnPoint + point, 0, unit.skillTurnMax);
		unit.bSkillTurnMax = unit.skillTurnPoint >= unit.skillTurnMax;
		if (unit.Controller != null && unit.Controller.FrameModel != null)
		{
			unit.Controller.SetSkillPoint(unit.skillTurnPoint, unit.skillTurnMax, bChanging);
			if (unit.bSkillTurnMax && !wasMax)
			{
				unit.Controller.StartActiveSkillMaxEffect();
			}
		}
	}

	/// <summary>
	/// One skill point for every unit at the end of the player's turn.
	/// </summary>
	public void AddSkillPointAll()
	{
		for (int i = 0; i < m_Units.Count; i++)
		{
			AddSkillPoint(i, 1, true);
		}
	}

	public void ClearPlayerUnitAttackSkillPoint()
	{
		for (int i = 0; i < m_Units.Count; i++)
		{
			m_Units[i].attackSkillPoint = 0;
		}
	}

	/// <summary>
	/// A touch on a unit whose gauge is full uses its active skill when the skill can act now.
	/// </summary>
	public void StartSkillUI(int idx)
	{
		MonsterStatus unit = GetPlayerUnit(idx);
		if (unit == null || !unit.bSkillTurnMax)
		{
			return;
		}
		int skillId = unit.m_statusInfo.MainInfo.baseStatus.ActiveSkillID;
		if (!AbstractManager<PlayerActiveSkillManager>.GetInstance().CheckSkillEnable(idx, skillId))
		{
			return;
		}
		AbstractManager<NewGameManager>.GetInstance().OnSkillUI = true;
		// The player's turn waits while the skill plays (its kills end the turn only after it).
		AbstractManager<NewGameManager>.GetInstance().SetAttackUpdateFlg(false);
		AbstractManager<StagePlayerManager>.GetInstance().ExecActiveSkill(idx, () =>
		{
			AbstractManager<NewGameManager>.GetInstance().OnSkillUI = false;
			AbstractManager<NewGameManager>.GetInstance().SetAttackUpdateFlg(true);
		});
	}

	public void StartSkillUsing(int idx, Handler Finish)
	{
		GetPlayerUnit(idx).Controller.StartActiveEnter(Finish);
	}

	/// <summary>
	/// Uses up the unit's skill points and runs its active skill; returns true when Finish is
	/// still to come.
	/// </summary>
	public bool ExecSkill(int idx, Handler Finish)
	{
		MonsterStatus unit = GetPlayerUnit(idx);
		unit.skillTurnPoint = 0;
		unit.bSkillTurnMax = false;
		if (unit.Controller != null && unit.Controller.FrameModel != null)
		{
			unit.Controller.SetSkillPoint(unit.skillTurnPoint, unit.skillTurnMax);
		}
		return AbstractManager<PlayerActiveSkillManager>.GetInstance().ExecSkill(idx, unit.m_statusInfo.MainInfo.baseStatus.ActiveSkillID, Finish);
	}

	/// <summary>
	/// A chain that cures paralysis takes a turn off the attacking unit's paralysis, once a turn.
	/// </summary>
	public void HealthStatusLockParalyzeTurnCountAtActiveUnit()
	{
		MonsterStatus unit = GetAttackUnit();
		if (unit == null)
		{
			return;
		}
		HealthStatusInfo info = unit.healthStatusData[(int)HealthStatusKind.Paralyze];
		if (info.m_turnCount > 0 && !info.m_locked)
		{
			info.m_turnCount--;
			info.m_locked = true;
			if (info.m_turnCount <= 0)
			{
				unit.HealthStatusClear(HealthStatusKind.Paralyze);
			}
		}
	}

	public void HealthStatusUnlockParalyzeTurnCountAtActiveUnit()
	{
		MonsterStatus unit = GetAttackUnit();
		if (unit != null)
		{
			unit.healthStatusData[(int)HealthStatusKind.Paralyze].m_locked = false;
		}
	}

	/// <summary>
	/// A turn passes for every status of every unit (ActiveSkip is used up by ShiftAttackUnitP).
	/// </summary>
	public void HealthStatusProcessTurn()
	{
		for (int i = 0; i < m_Units.Count; i++)
		{
			for (int k = 1; k < (int)HealthStatusKind.ActiveSkip; k++)
			{
				m_Units[i].HealthStatusProcessTurn((HealthStatusKind)k);
			}
		}
	}
}
