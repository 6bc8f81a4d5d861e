/*
 * Holds one owned monster's growth state and derives the stats shown for it from master data; the
 * state covers level, stat plus values, active skill level, target subjugation records, passive
 * skills and the favorite flag. The constructor copies server fields from the optional CUserUnits
 * and looks up the base status, active skill and bomb skill through AbstractManager singletons. It
 * also clamps level and skill level to their maxima. Stats for a level are interpolated linearly
 * between the base minimum and maximum, plus values add a fixed multiple per point, and sub-slot
 * stats are half of the full totals. LevelUP changes the level and reports the stat and exp
 * differences.
 */
using System.Collections.Generic;

public class MonsterStatusInfo {
	
	private int addLevel;
	private int level;
	private int atkPlus;
	private int hpPlus;
	private int recPlus;
	private int activeSkillLevel;
	private int targht1AlbumNo;
	private int targht2AlbumNo;
	private int targht3AlbumNo;
	private int targht4AlbumNo;
	private int targht5AlbumNo;
	private bool targht1Crushing;
	private bool targht2Crushing;
	private bool targht3Crushing;
	private bool targht4Crushing;
	private bool targht5Crushing;
	private PlayerActiveSkillData activeSkillData;
	private PlayerBombSkillParam bombSkillParam;
	
	public df_MonsterStatus baseStatus;
	public int MonsterID;
	public int MonsterGraphicID;
	private int[] addPassiveSkillID;
	/// <summary>
	/// isFavorite keeps the value read at construction, while FutureFavorite holds the pending
	/// choice; ChengeIsFavorite compares the two.
	/// </summary>
	private int isFavorite;
	private int FutureFavorite;
	public int number;
	
	public MonsterStatusInfo(int lv, int hpplus, int atkplus, int recplus, int activeLevel, int monsterID , CUserUnits UnitInfo = null) {
		MonsterID = monsterID;

		level = lv;
		hpPlus = hpplus;
		atkPlus = atkplus;
		recPlus = recplus;
		activeSkillLevel = activeLevel;
		addLevel = 0;
		
		// Without unit data all targets read as empty (album number 0), which CheckEvolution
		// treats as already satisfied, and favorite and number stay 0.
		if (UnitInfo != null) {
			
			targht1AlbumNo = UnitInfo.Target01EnemyUnitMastersAlbumNo;
			targht2AlbumNo = UnitInfo.Target02EnemyUnitMastersAlbumNo;
			targht3AlbumNo = UnitInfo.Target03EnemyUnitMastersAlbumNo;
			targht4AlbumNo = UnitInfo.Target04EnemyUnitMastersAlbumNo;
			targht5AlbumNo = UnitInfo.Target05EnemyUnitMastersAlbumNo;

			targht1Crushing = UnitInfo.Target01SubjugationFlag == 1;
			targht2Crushing = UnitInfo.Target02SubjugationFlag == 1;
			targht3Crushing = UnitInfo.Target03SubjugationFlag == 1;
			targht4Crushing = UnitInfo.Target04SubjugationFlag == 1;
			targht5Crushing = UnitInfo.Target05SubjugationFlag == 1;

			// お気に入り設定
			isFavorite = UnitInfo.IsSetFavorite;
			FutureFavorite = UnitInfo.IsSetFavorite;
			
			number = UnitInfo.Number;
		} else {

			targht1AlbumNo = 0;
			targht2AlbumNo = 0;
			targht3AlbumNo = 0;
			targht4AlbumNo = 0;
			targht5AlbumNo = 0;

			targht1Crushing = false;
			targht2Crushing = false;
			targht3Crushing = false;
			targht4Crushing = false;
			targht5Crushing = false;
		}
			
		baseStatus = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus (monsterID);
		// Level is capped at the master MaxLevel before any stat or exp lookup reads it.
		if (baseStatus.MaxLevel < level) {
			level = baseStatus.MaxLevel;
		}
			
		int PassiveSkillLen = 0;
		if (UnitInfo != null && UnitInfo.UserUnitPassiveSkills != null) {
			PassiveSkillLen = UnitInfo.UserUnitPassiveSkills.Length;
		}
		// A null passive list gives an empty array rather than null, so later loops over
		// addPassiveSkillID need no null check.
		addPassiveSkillID = new int[PassiveSkillLen];
		for (int i = 0; i < PassiveSkillLen; i++) {
			addPassiveSkillID [i] = UnitInfo.UserUnitPassiveSkills [i];
		}

		activeSkillData = AbstractManager<PlayerActiveSkillManager>.GetInstance().FindSkillData(baseStatus.ActiveSkillID);
		// There is no setter for the skill level, so after this cap GetActiveSkillCost is computed
		// for at most max_lv.
		if (activeSkillLevel > activeSkillData.max_lv) {
			activeSkillLevel = activeSkillData.max_lv;
		}
			
		bombSkillParam = AbstractManager<PlayerBombSkillManager>.GetInstance().FindSkillData(baseStatus.BomSkillID);
			
		MonsterGraphicID = baseStatus.GraphicID;
	}
	
	public int AddLevel {
		get {
			return addLevel;
		}
	}
	
	public int Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}
	
	/// <summary>
	/// The exp is looked up on each read from the exp table and the current level; nothing is
	/// stored.
	/// </summary>
	public int Exp {
		get {
			return AbstractManager<PlayerInfoManager>.GetInstance().GetAllMonsterEXP(baseStatus.ExpTableID, level);
		}
	}
	
	public int ATKPlus {
		get {
			return atkPlus;
		}
		set {
			atkPlus = value;
		}
	}
	
	public int HPPlus {
		get {
			return hpPlus;
		}
		set {
			hpPlus = value;
		}
	}
	
	public int RECPlus {
		get {
			return recPlus;
		}
		set {
			recPlus = value;
		}
	}
	
	public int ActiveSkillLevel {
		get {
			return activeSkillLevel;
		}
	}

	public int Targht1AlbumNo {
		get {
			return targht1AlbumNo;
		}
	}

	public int Targht2AlbumNo {
		get {
			return targht2AlbumNo;
		}
	}

	public int Targht3AlbumNo {
		get {
			return targht3AlbumNo;
		}
	}

	public int Targht4AlbumNo {
		get {
			return targht4AlbumNo;
		}
	}

	public int Targht5AlbumNo {
		get {
			return targht5AlbumNo;
		}
	}

	public bool Targht1Crushing {
		get {
			return targht1Crushing;
		}
	}

	public bool Targht2Crushing {
		get {
			return targht2Crushing;
		}
	}

	public bool Targht3Crushing {
		get {
			return targht3Crushing;
		}
	}

	public bool Targht4Crushing {
		get {
			return targht4Crushing;
		}
	}

	public bool Targht5Crushing {
		get {
			return targht5Crushing;
		}
	}
	// 進化可能判定
	public bool CheckEvolution() {
		// Each of the five targets must be subjugated or empty (album number 0), and the level
		// must have reached MaxLevel.
		if ((targht1Crushing || targht1AlbumNo == 0) && (targht2Crushing || targht2AlbumNo == 0) && (targht3Crushing || targht3AlbumNo == 0)
		    && (targht4Crushing || targht4AlbumNo == 0) && (targht5Crushing || targht5AlbumNo == 0) && level >= baseStatus.MaxLevel) {
			
			return true;
		}
		
		return false;
	}
	
	public int GetActiveSkillCost() {
		// Cost falls by delta for each skill level above 1; for example, cost_1 20, delta 2 and
		// skill level 4 give 20 - 2 * 3 = 14.
		int cost = activeSkillData.cost_1 - activeSkillData.delta * (activeSkillLevel - 1);
		
		return cost;
	}
	
	public int GetActiveSkillMaxLevel() {
		return activeSkillData.max_lv;
	}
	
	public string GetActiveSkillDescription() {
		return activeSkillData.desc_1;
	}

	public string GetActiveSkillName() {
		return activeSkillData.name;
	}


	public string GetBombSkillName() {
		return bombSkillParam.name;
	}

	public string GetBombSkillDescription() {
		// The master text marks line breaks with a yen sign followed by n, and this turns that
		// pair into a real newline.
		string desc = bombSkillParam.desc2.Replace ("¥n", "\n");
		return desc;
	}
	
	// 今現在の状態で追加可能なパッシブスキルの数を取得
	public int GetNowAddPossiblePassiveCount() {
		
		// Extra passive slots open only at exactly MaxLevel; any lower level gives 0.
		if (level == baseStatus.MaxLevel) {
			return baseStatus.AddPassiveCount;
		}
		
		return 0;
	}
	
	public int FutureSaleMoney() {
		// Example: level 10, SaleMoney 50 and plus values 1, 2 and 3 give 500 + 600 = 1100.
		return level * baseStatus.SaleMoney + (atkPlus + hpPlus + recPlus) * 100;
	}
	
	public int FutureTradePoint() {
		return baseStatus.TradePoint;
	}
	
	public int NowAllATK() {
		return NowATK () + NowATKPlus ();
	}
	
	public int NowATK() {
		return FutureATK (level);
	}
	
	public int NowATKPlus() {
		// Each plus point adds 5 ATK; HP and REC use 10 and 3 per point.
		return atkPlus * 5;
	}
	
	public int FutureATK(int f_level) {

		// Checking MaxLevel before level 1 also avoids dividing by zero when MaxLevel is 1.
		if (f_level > baseStatus.MaxLevel) {
			f_level = baseStatus.MaxLevel;
		}
		
		if (f_level == baseStatus.MaxLevel) {
			return baseStatus.MaxATK;
		}
		
		if (f_level == 1) {
			return baseStatus.MinATK;
		}
		
		// Integer division truncates the step. For example, MinATK 100, MaxATK 1005 and MaxLevel
		// 10 give a step of 100, so level 9 yields 900 and level 10 jumps to 1005. FutureHP,
		// FutureREC and FutureBomPow follow the same pattern.
		int value = (baseStatus.MaxATK - baseStatus.MinATK) / (baseStatus.MaxLevel - 1);
		return baseStatus.MinATK + (f_level - 1) * value;
	}
	

	public int NowAllHP() {
		return NowHP () + NowHPPlus ();
	}
	
	public int NowHP() {
		return FutureHP (level);
	}
	
	public int NowHPPlus() {
		return hpPlus * 10;
	}
	
	public int FutureHP(int f_level) {

		if (f_level > baseStatus.MaxLevel) {
			f_level = baseStatus.MaxLevel;
		}
		
		if (f_level == baseStatus.MaxLevel) {
			return baseStatus.MaxHP;
		}
		
		if (f_level == 1) {
			return baseStatus.MinHP;
		}
		
		int value = (baseStatus.MaxHP - baseStatus.MinHP) / (baseStatus.MaxLevel - 1);
		return baseStatus.MinHP + (f_level - 1) * value;
	}
	
	public int NowAllREC() {
		return NowREC () + NowRECPlus();
	}
	
	public int NowREC() {
		return FutureREC (level);
	}
	
	public int NowRECPlus() {
		return recPlus * 3;
	}
	
	public int FutureREC(int f_level) {

		if (f_level > baseStatus.MaxLevel) {
			f_level = baseStatus.MaxLevel;
		}
		
		if (f_level == baseStatus.MaxLevel) {
			return baseStatus.MaxREC;
		}
		
		if (f_level == 1) {
			return baseStatus.MinREC;
		}
		
		int value = (baseStatus.MaxREC - baseStatus.MinREC) / (baseStatus.MaxLevel - 1);
		return baseStatus.MinREC + (f_level - 1) * value;
	}
	
	public int NowBOMBPOW() {
		return FutureBomPow (level);
	}
	
	public int FutureBomPow(int f_level) {

		if (f_level > baseStatus.MaxLevel) {
			f_level = baseStatus.MaxLevel;
		}
		
		if (f_level == baseStatus.MaxLevel) {
			return baseStatus.MaxBOMBPOW;
		}
		
		if (f_level == 1) {
			return baseStatus.MinBOMBPOW;
		}
		
		int value = (baseStatus.MaxBOMBPOW - baseStatus.MinBOMBPOW) / (baseStatus.MaxLevel - 1);
		return baseStatus.MinBOMBPOW + (f_level - 1) * value;
	}
	
	public int NowAllATKSub() {
		// Sub slots contribute half the full total, rounded down by integer division.
		return NowAllATK () / 2;
	}
	
	public int NowAllHPSub() {
		return NowAllHP () / 2;
	}
	
	public int NowAllRECSub() {
		return NowAllREC () / 2;
	}
	
	public int NowBOMBPOWSub() {
		return NowBOMBPOW () / 2;
	}
	
	
	//セットされているすべてのID
	public int[] PassiveSkillID() {
		
		List<int> vs = new List<int> ();
		
		// A base ID of 0 means there is no fixed passive, so nothing is added for it.
		if (baseStatus.PassiveSkillID != 0) {
			vs.Add (baseStatus.PassiveSkillID);
		}
		
		for (int i = 0; i < addPassiveSkillID.Length; i++) {
			
			// -1は未セット ０は不明
			
			if (addPassiveSkillID [i] != -1 && addPassiveSkillID [i] != 0) {
				vs.Add (addPassiveSkillID [i]);
			}
		}
		
		return vs.ToArray ();
	}
	
	// 解放枠の状態も含めて取得する
	public int[] AllPassiveSkillID() {
		
		List<int> vs = new List<int> ();
		
		if (baseStatus.PassiveSkillID != 0) {
			vs.Add (baseStatus.PassiveSkillID);
		}
		
		// Adds one entry per slot opened at the current level, padded with -1 where no added skill
		// exists; below MaxLevel only the fixed skill is returned.
		for (int i = 0; i < GetNowAddPossiblePassiveCount(); i++) {
			if (i < addPassiveSkillID.Length) {
				vs.Add (addPassiveSkillID [i]);
			} else {
				vs.Add (-1);
			}
		}
		
		return vs.ToArray ();
	}

	public int[] AddPassiveSkillID {
		get {
			return addPassiveSkillID;
		}
	}
	


	//固定パッシブスキルがあるか
	public bool CheckFixingPassive() {
		return baseStatus.PassiveSkillID != 0;
	}

	public int[] AllPassiveSkillID_Future() {

		List<int> vs = new List<int> ();

		if (baseStatus.PassiveSkillID != 0) {
			vs.Add (baseStatus.PassiveSkillID);
		}

		for (int i = 0; i < baseStatus.AddPassiveCount; i++) {
			if (level == baseStatus.MaxLevel) {
				if (i < addPassiveSkillID.Length) {
					vs.Add (addPassiveSkillID [i]);
				} else {
					vs.Add (-1);
				}
			} else {
				// -2 marks a slot that exists in master data but stays locked until MaxLevel; for
				// example, AddPassiveCount 2 below MaxLevel gives the fixed ID followed by -2, -2.
				vs.Add (-2);
			}
		}

		return vs.ToArray ();
	}

	public int PassiveSkillCount() {

		int count = 0;

		// Only positive IDs are counted, so -1 and 0 entries in the added list are skipped.
		if (baseStatus.PassiveSkillID > 0) {
			count++;
		}

		for (int i = 0; i < addPassiveSkillID.Length; i++) {
			if (addPassiveSkillID[i] > 0) {
				count++;
			}
		}

		return count;
	}

	public bool IsFavorite {
		get {
			// Reports the pending value, which SetIsFavorite changes without touching the value
			// read from the server.
			return FutureFavorite != 0;
		}
	}

	public void SetIsFavorite(bool f) {
		if (f) {
			FutureFavorite = 1;
		} else {
			FutureFavorite = 0;
		}
	}

	public bool ChengeIsFavorite() {
		return isFavorite != FutureFavorite;
	}
	
	public int Number {
		get {
			return number;
		}
	}
	
	
	public bool ContainTribe(int tribe) {
		if (baseStatus.Tribe1 == tribe || baseStatus.Tribe2 == tribe) {
			return true;
		}
		return false;
	}
	
	public bool ContainPassiveSkill(int passiveSkillId) {
		if (passiveSkillId == baseStatus.PassiveSkillID) {
			return true;
		}
		for (int i = 0; i < addPassiveSkillID.Length; i++) {
			if (passiveSkillId == addPassiveSkillID[i]) {
				return true;
			}
		}
		return false;
	}

	public void LevelUP(out int UPATK, out int UPREC, out int UPHP, out int Money) {

		// The next-level exp is read before the level changes, and it is returned as Money.
		int NextExp = AbstractManager<PlayerInfoManager>.GetInstance().GetNextMonsterEXP(baseStatus.ExpTableID, level);
		int OldATK = NowATK();
		int OldREC = NowREC();
		int OldHP = NowHP();

		// Level rises by one with no cap here; the stat getters clamp to MaxLevel, so past that
		// level the reported increases are 0.
		addLevel++;
		Level++;

		UPATK = NowATK() - OldATK;
		UPREC = NowREC() - OldREC;
		UPHP = NowHP() - OldHP;
		Money = NextExp;
	}
	
	public void LevelUP(int AddLevel, out int Money, out int UPATK, out int UPREC, out int UPHP) {
		
		int OldATK = NowATK();
		int OldREC = NowREC();
		int OldHP = NowHP();
		// Cumulative exp is taken at the old level, so the difference after levelling gives the
		// exp gained over the added levels.
		int OldExp = AbstractManager<PlayerInfoManager>.GetInstance().GetAllMonsterEXP(baseStatus.ExpTableID, level);

		// Example: level 8, MaxLevel 10 and AddLevel 5 reduce AddLevel to 2, ending at level 10.
		if (level + AddLevel > baseStatus.MaxLevel) {
			AddLevel = baseStatus.MaxLevel - level;
		}

		addLevel += AddLevel;
		Level += AddLevel;
		int NowAllExp = AbstractManager<PlayerInfoManager>.GetInstance().GetAllMonsterEXP(baseStatus.ExpTableID, level);
		int NowExp = 0;
		
		NowExp = NowAllExp - OldExp;
		Money = NowExp;
		
		UPATK = NowATK() - OldATK;
		UPREC = NowREC() - OldREC;
		UPHP = NowHP() - OldHP;
	}
	
}
