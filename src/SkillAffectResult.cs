/*
 * Collects the values one skill result carries: multipliers, flags, turn counts and ratios, plus
 * lists of the two nested entry types for counterattacks and stone rate changes. Every scalar
 * property keeps its value in a private backing field only in the form HeapEncryptionMasnager
 * returns. On set the value goes through the matching HeapMask call, and on get it goes back
 * through the paired call. Code therefore has to read and write through the properties, never the
 * fields. SkillResult is reset by Clear when constructed, and callers can call Clear again to
 * reuse an instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Has no state of its own and only an empty public constructor; it serves as the enclosing scope
/// for the three nested types.
/// </summary>
public class SkillAffectResult{
	public SkillAffectResult() {}

	/// <summary>
	/// One entry of SkillResult.peCounterattacksAtDamage, pairing a unit index with an attribute
	/// and a multiplier.
	/// </summary>
	public class PlayerCounterattack{
		int _unitIdx;
		int _atkAttr;
		/// <summary>
		/// Although atkMul is a float, it is stored as a long produced by
		/// HeapMask_DoubleConvertToInt and is read back through HeapMask_IntConvertToDouble.
		/// </summary>
		long _atkMul;

		/// <summary>
		/// Assigns through the properties rather than the fields so each value is masked on the way
		/// in. A raw value written straight to a field would come back altered, because the getter
		/// always applies HeapMask.
		/// </summary>
		public PlayerCounterattack(int uIdx,int attr, float mul){
			unitIdx = uIdx;
			atkAttr = attr;
			atkMul = mul;
		}

		public int unitIdx{
			get{ return HeapEncryptionMasnager.HeapMask(_unitIdx); }
			set{ _unitIdx = HeapEncryptionMasnager.HeapMask(value); }
		}

		public int atkAttr{
			get{ return HeapEncryptionMasnager.HeapMask(_atkAttr); }
			set{ _atkAttr = HeapEncryptionMasnager.HeapMask(value); }
		}

		public float atkMul{
			// The helper returns a double, which is then narrowed back to float for callers.
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_atkMul); }
			set{ _atkMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}
	}

	/// <summary>
	/// One entry of SkillResult.stoneRateChanges; all three ints are masked with HeapMask in the
	/// same set and get pattern as PlayerCounterattack.
	/// </summary>
	public class PlayerStoneRateChange{
		int _unitIdx;
		int _stoneAttr;
		int _stoneRate_p;

		public PlayerStoneRateChange(int uIdx,int attr, int rate_p){
			unitIdx = uIdx;
			stoneAttr = attr;
			stoneRate_p = rate_p;
		}

		public int unitIdx{
			get{ return HeapEncryptionMasnager.HeapMask(_unitIdx); }
			set{ _unitIdx = HeapEncryptionMasnager.HeapMask(value); }
		}

		public int stoneAttr{
			get{ return HeapEncryptionMasnager.HeapMask(_stoneAttr); }
			set{ _stoneAttr = HeapEncryptionMasnager.HeapMask(value); }
		}

		public int stoneRate_p{
			get{ return HeapEncryptionMasnager.HeapMask(_stoneRate_p); }
			set{ _stoneRate_p = HeapEncryptionMasnager.HeapMask(value); }
		}
	}

	public class SkillResult
	{
		/// <summary>
		/// Marker meaning no attribute is set; Clear stores it in pAtkAttr, so callers should
		/// compare against this constant rather than 0.
		/// </summary>
		public const int pAtkAttrNone = -1;

		int _bEffective;
		int _ownerUnitFlags;
		int _bLeaderSkill;
		/// <summary>
		/// Every float property below is backed by a long holding the HeapMask_DoubleConvertToInt
		/// result, and every bool property by an int from HeapMask_BooleanCovertToInt.
		/// </summary>
		long _atkMul;
		long _defMul;
		long _recMul;
		long _mhpMul;
		long _gppMul;
		long _damageReduceMul;
		long _bombMul;
		long _coinMul;
		int _bUndead;
		int _nBombRangeUp;
		long _recRatio;
		long _recRatioAtPre;
		long _recValAtPre;
		int _startSkillTurn;
		long _recRatioByDamage;
		int _aRejectStatusBits;
		int _pAtkAttr;
		int _bEnemyWeakPointAll;
		int _enemyActionTurnMinus;
		int _enemyActionTurnMax;
		int _bRecAtAttack;
		long _epAtkMul;
		int _epBombDisable;
		int _epActiveSkillChargeDisable;
		int _epFeverSkillChargeDisable;
		long _epAtkMulAtDamage;
		long _epAtkAtDamage;
		/// <summary>
		/// The array must exist before Clear runs, since Clear loops over
		/// pRejectStatusRatios.Length; swapping these two lines would throw a
		/// NullReferenceException.
		/// </summary>
		public SkillResult()
		{
			pRejectStatusRatios = new float[7];
			Clear();
		}

		public bool bEffective{
			get{ return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bEffective);}
			set{ _bEffective = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value); }
		}

		public int ownerUnitFlags{
			get{ return HeapEncryptionMasnager.HeapMask(_ownerUnitFlags); }
			set{ _ownerUnitFlags = HeapEncryptionMasnager.HeapMask(value); }
		}

		public bool bLeaderSkill{
			get{ return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bLeaderSkill);}
			set{ _bLeaderSkill = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value); }
		}

		public float atkMul{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_atkMul); }
			set{ _atkMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float defMul{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_defMul); }
			set{ _defMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float recMul{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_recMul); }
			set{ _recMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float mhpMul{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_mhpMul); }
			set{ _mhpMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float gppMul{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_gppMul); }
			set{ _gppMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float damageReduceMul{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_damageReduceMul); }
			set{ _damageReduceMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float bombMul{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_bombMul); }
			set{ _bombMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float coinMul{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_coinMul); }
			set{ _coinMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public bool bUndead{
			get{ return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bUndead);}
			set{ _bUndead = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value); }
		}

		public int nBombRangeUp{
			get{ return HeapEncryptionMasnager.HeapMask(_nBombRangeUp); }
			set{ _nBombRangeUp = HeapEncryptionMasnager.HeapMask(value); }
		}

		public float recRatio{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_recRatio); }
			set{ _recRatio = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float recRatioAtPre{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_recRatioAtPre); }
			set{ _recRatioAtPre = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float recValAtPre{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_recValAtPre);}
			set{ _recValAtPre = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public int startSkillTurn {
			get{ return HeapEncryptionMasnager.HeapMask(_startSkillTurn); }
			set { _startSkillTurn = HeapEncryptionMasnager.HeapMask(value); }
		}

		public float recRatioByDamage{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_recRatioByDamage); }
			set{ _recRatioByDamage = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public int aRejectStatusBits{
			get{ return HeapEncryptionMasnager.HeapMask(_aRejectStatusBits); }
			set{ _aRejectStatusBits = HeapEncryptionMasnager.HeapMask(value); }
		}

		/// <summary>
		/// Unlike the scalar properties this array is held unmasked, and its length of 7 is fixed
		/// here. Clear only zeroes it and never reallocates it.
		/// </summary>
		public float[] pRejectStatusRatios { get; set; }

		public int pAtkAttr{
			get{ return HeapEncryptionMasnager.HeapMask(_pAtkAttr); }
			set{ _pAtkAttr = HeapEncryptionMasnager.HeapMask(value); }
		}

		/// <summary>
		/// These lists are held unmasked and are replaced by new empty lists on every Clear, so a
		/// reference taken before Clear no longer reflects this result afterwards.
		/// </summary>
		public List<PlayerCounterattack> peCounterattacksAtDamage { get; set; }
		public List<PlayerStoneRateChange> stoneRateChanges { get; set; }

		public bool bEnemyWeakPointAll {
			get{ return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bEnemyWeakPointAll);}
			set{ _bEnemyWeakPointAll = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value); }
		}

		public int enemyActionTurnMinus{
			get{ return HeapEncryptionMasnager.HeapMask(_enemyActionTurnMinus); }
			set{ _enemyActionTurnMinus = HeapEncryptionMasnager.HeapMask(value); }
		}

		public int enemyActionTurnMax{
			get{ return HeapEncryptionMasnager.HeapMask(_enemyActionTurnMax); }
			set{ _enemyActionTurnMax = HeapEncryptionMasnager.HeapMask(value); }
		}

		public bool bRecAtAttack {
			get{ return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bRecAtAttack);}
			set{ _bRecAtAttack = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value); }
		}

		public float epAtkMul{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_epAtkMul); }
			set{ _epAtkMul = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public bool epBombDisable{
			get{ return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_epBombDisable);}
			set{ _epBombDisable = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value); }
		}

		public bool epActiveSkillChargeDisable{
			get{ return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_epActiveSkillChargeDisable);}
			set{ _epActiveSkillChargeDisable = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value); }
		}

		public bool epFeverSkillChargeDisable{
			get{ return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_epFeverSkillChargeDisable);}
			set{ _epFeverSkillChargeDisable = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value); }
		}

		public float epAtkMulAtDamage{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_epAtkMulAtDamage); }
			set{ _epAtkMulAtDamage = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		public float epAtkAtDamage{
			get{ return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_epAtkAtDamage); }
			set{ _epAtkAtDamage = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value); }
		}

		/// <summary>
		/// Puts every property back to a neutral value: multipliers to 1, so multiplying by them
		/// changes nothing, and counts, ratios and flags to 0 or false.
		/// </summary>
		public void Clear()
		{
			bEffective = false;
			ownerUnitFlags = 0;
			bLeaderSkill = false;
			// With all eight multipliers at 1, a stat multiplied by them is left as it was; for
			// example 1000 times an atkMul of 1 stays 1000.
			atkMul = 1f;
			defMul = 1f;
			recMul = 1f;
			mhpMul = 1f;
			gppMul = 1f;
			damageReduceMul = 1f;
			bombMul = 1f;
			coinMul = 1f;
			bUndead = false;
			nBombRangeUp = 0;
			// Ratios and the pre-values start at 0, so nothing is added until a skill sets them.
			recRatio = 0;
			recRatioAtPre = 0;
			recValAtPre = 0;
			recRatioByDamage = 0;
			startSkillTurn = 0;
			aRejectStatusBits = 0;
			// Zeroed in place, so any caller still holding this array also sees the cleared
			// values.
			for (int i = 0; i < pRejectStatusRatios.Length; i++)
			{
				pRejectStatusRatios[i] = 0;
			}
			// Uses the -1 marker rather than 0 to mean no attribute.
			pAtkAttr = pAtkAttrNone;
			// Fresh lists rather than List.Clear, so entries from the previous use are not shared
			// with a list someone else kept.
			peCounterattacksAtDamage = new List<SkillAffectResult.PlayerCounterattack>();
			stoneRateChanges = new List<SkillAffectResult.PlayerStoneRateChange>();
			bEnemyWeakPointAll = false;
			enemyActionTurnMinus = 0;
			enemyActionTurnMax = 0;
			bRecAtAttack = false;
			// epAtkMul is a multiplier and starts at 1, while epAtkMulAtDamage and epAtkAtDamage
			// below start at 0.
			epAtkMul = 1;
			epBombDisable = false;
			epActiveSkillChargeDisable = false;
			epFeverSkillChargeDisable = false;
			epAtkMulAtDamage = 0;
			epAtkAtDamage = 0;
		}
	}
}
