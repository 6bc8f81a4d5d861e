/*
 * Supplies two IComparer implementations for ordering lists, one for friend and helper entries and
 * one for owned units. Each is built with a sort key, and Compare sends each pair to a private
 * method that compares that key. On a tie, that method falls through to a fixed chain: the user ID
 * for friends, and attribute, picture-book ID, monster ID and Number for units. Results follow the
 * IComparer sign rule through three constants, so a negative value puts a before b. The unit
 * comparer also takes a direction and negates the whole result for Reverse, tiebreaks included.
 */
using System;
using System.Collections.Generic;

public class FriendListComparer : IComparer<FriendHelperStatusModel>
{
	/// <summary>
	/// Selects the private comparison that Compare uses. None returns 0 for every pair, and because
	/// List.Sort is not stable, that leaves the order undefined.
	/// </summary>
	public enum FriendSortAttribute
	{
		None,
		Friend,		// フレンドを表示します
		LogInTime,	// フレンドの最終ログイン
		RegistTime,	// フレンド一覧に登録　　
		HP,
		Attack,
		Recovery,
		Attribute,
		Level,
		Rank,
	};
	
	/// <summary>
	/// This initializer is always replaced, because the only constructor assigns sortType.
	/// </summary>
	private FriendSortAttribute sortType = FriendSortAttribute.Attribute;
	
	public FriendListComparer(FriendSortAttribute sortType)
	{
		this.sortType = sortType;
	}
	private const int ORDER_RESULT_EARLIER_A = -1;	// aが上位
	private const int ORDER_RESULT_EARLIER_B = 1;	// bが上位
	private const int ORDER_RESULT_NO_CHANGE = 0;	// 変化なし
	
	/// <summary>
	/// Friend and RegistTime both go to CompareToRegistOrder, so they give the same order.
	/// </summary>
	public int Compare(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		switch (sortType) {
		case FriendSortAttribute.Friend:		// フレンドを表示します
			return CompareToRegistOrder(a, b);
		case FriendSortAttribute.LogInTime:		// フレンドの最終ログイン
			return CompareToLogInTime(a, b);
		case FriendSortAttribute.RegistTime:	// フレンド一覧に登録
			return CompareToRegistOrder(a, b);
		case FriendSortAttribute.HP:
			return CompareToHP(a, b);
		case FriendSortAttribute.Attack:
			return CompareToAttack(a, b);
		case FriendSortAttribute.Recovery:
			return CompareToRecovery(a, b);
		case FriendSortAttribute.Attribute:
			return CompareToAttribute(a, b);
		case FriendSortAttribute.Level:
			return CompareToLevel(a, b);
		case FriendSortAttribute.Rank:
			return CompareToUserRank(a, b);
		default:
			break;
		}
		return ORDER_RESULT_NO_CHANGE;
	}
	
	/// <summary>
	/// Every friend comparison ends here: UserID ascending, so ID 5 sorts before ID 9. It returns 0
	/// only for equal IDs, so distinct users always get a defined order.
	/// </summary>
	private int CompareToUserID(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		if (a.UserID > b.UserID) { return ORDER_RESULT_EARLIER_B; }
		if (a.UserID < b.UserID) { return ORDER_RESULT_EARLIER_A; }
		
		return ORDER_RESULT_NO_CHANGE;
	}
	/// <summary>
	/// Most recent first: the larger LastLoginTime sorts earlier, which is the opposite direction
	/// to the UserID tiebreak.
	/// </summary>
	private int CompareToLogInTime(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		if (a.LastLoginTime > b.LastLoginTime) { return ORDER_RESULT_EARLIER_A; }
		else if (a.LastLoginTime < b.LastLoginTime) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToUserID(a, b);
	}
	/// <summary>
	/// Entries with FriendFlg set come first. Two friends are ordered by UserNumber, and two
	/// non-friends go straight to UserID.
	/// </summary>
	private int CompareToRegistOrder(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		if (a.FriendFlg && !b.FriendFlg) { return ORDER_RESULT_EARLIER_A; }
		if (!a.FriendFlg && b.FriendFlg) { return ORDER_RESULT_EARLIER_B; }
		if (a.FriendFlg && b.FriendFlg) { return CompareToUserNumber(a, b); }
		
		return CompareToUserID(a, b);
	}
	
	/// <summary>
	/// UserNumber ascending, so 3 sorts before 7, then UserID.
	/// </summary>
	private int CompareToUserNumber(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		if(a.UserNumber > b.UserNumber) { return ORDER_RESULT_EARLIER_B; }
		if (a.UserNumber < b.UserNumber) { return ORDER_RESULT_EARLIER_A; }
		
		return CompareToUserID(a, b);
	}
	
	/// <summary>
	/// Larger combined HP sorts first. Each call builds up to four new MonsterStatusInfo objects
	/// from the entries' flat fields, one for each main and sub unit that is present.
	/// </summary>
	private int CompareToHP(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		MonsterStatusInfo monsterAInfo = GetMainMonsterStatusInfo(a);
		MonsterStatusInfo subMonsterAInfo = GetSubMonsterStatusInfo(a);
		MonsterStatusInfo monsterBInfo = GetMainMonsterStatusInfo(b);
		MonsterStatusInfo subMonsterBInfo = GetSubMonsterStatusInfo(b);
		// The sub unit adds its sub-slot HP. A main unit with MainUnitMasterID -1 gives null here
		// and counts as 0. Example: main 1000 plus sub 300 gives 1300.
		int allHpA = (monsterAInfo != null ? monsterAInfo.NowAllHP() : 0) + (subMonsterAInfo != null ? subMonsterAInfo.NowAllHPSub() : 0);
		int allHpB = (monsterBInfo != null ? monsterBInfo.NowAllHP() : 0) + (subMonsterBInfo != null ? subMonsterBInfo.NowAllHPSub() : 0);
		
		if(allHpA > allHpB) { return ORDER_RESULT_EARLIER_A; }
		if (allHpA < allHpB) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToUserID(a, b);
	}
	
	/// <summary>
	/// Same scheme as CompareToHP, using NowAllATK for the main unit and NowAllATKSub for the sub
	/// unit.
	/// </summary>
	private int CompareToAttack(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		MonsterStatusInfo monsterAInfo = GetMainMonsterStatusInfo(a);
		MonsterStatusInfo subMonsterAInfo = GetSubMonsterStatusInfo(a);
		MonsterStatusInfo monsterBInfo = GetMainMonsterStatusInfo(b);
		MonsterStatusInfo subMonsterBInfo = GetSubMonsterStatusInfo(b);
		int allAttackA = (monsterAInfo != null ? monsterAInfo.NowAllATK() : 0) + (subMonsterAInfo != null ? subMonsterAInfo.NowAllATKSub() : 0);
		int allAttackB = (monsterBInfo != null ? monsterBInfo.NowAllATK() : 0) + (subMonsterBInfo != null ? subMonsterBInfo.NowAllATKSub() : 0);
		
		if (allAttackA > allAttackB) { return ORDER_RESULT_EARLIER_A; }
		if (allAttackA < allAttackB) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToUserID(a, b);
	}
	
	/// <summary>
	/// Same scheme again, using NowAllREC and NowAllRECSub.
	/// </summary>
	private int CompareToRecovery(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		MonsterStatusInfo monsterAInfo = GetMainMonsterStatusInfo(a);
		MonsterStatusInfo subMonsterAInfo = GetSubMonsterStatusInfo(a);
		MonsterStatusInfo monsterBInfo = GetMainMonsterStatusInfo(b);
		MonsterStatusInfo subMonsterBInfo = GetSubMonsterStatusInfo(b);
		int allRecoveryA = (monsterAInfo != null ? monsterAInfo.NowAllREC() : 0) + (subMonsterAInfo != null ? subMonsterAInfo.NowAllRECSub() : 0);
		int allRecoveryB = (monsterBInfo != null ? monsterBInfo.NowAllREC() : 0) + (subMonsterBInfo != null ? subMonsterBInfo.NowAllRECSub() : 0);
		
		if (allRecoveryA > allRecoveryB) { return ORDER_RESULT_EARLIER_A; }
		if (allRecoveryA < allRecoveryB) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToUserID(a, b);
	}

	/// <summary>
	/// Orders by the main unit's master Attribute, then the sub unit's, then UserID. The lower
	/// Attribute value sorts first.
	/// </summary>
	private int CompareToAttribute(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		MonsterDefineManager monsterDefineManager = AbstractManager<MonsterDefineManager>.GetInstance();
		// A main unit with MainUnitMasterID -1 has no master data and comes after one that has, as the sub units do.
		df_MonsterStatus monsterAMasterData = monsterDefineManager.GetMonsterStatus(a.MainUnitMasterID);
		df_MonsterStatus monsterBMasterData = monsterDefineManager.GetMonsterStatus(b.MainUnitMasterID);
		
		// Past these two checks, either both master records exist or both are null. When both are
		// null, the && short-circuits skip the Attribute reads and the sub units decide.
		if (monsterAMasterData != null && monsterBMasterData == null) { return ORDER_RESULT_EARLIER_A; }
		if (monsterAMasterData == null && monsterBMasterData != null) { return ORDER_RESULT_EARLIER_B; }
		if(monsterAMasterData != null && monsterAMasterData.Attribute > monsterBMasterData.Attribute) { return ORDER_RESULT_EARLIER_B; }
		if (monsterAMasterData != null && monsterAMasterData.Attribute < monsterBMasterData.Attribute) { return ORDER_RESULT_EARLIER_A; }
		
		df_MonsterStatus subMonsterAMasterData = monsterDefineManager.GetMonsterStatus(a.SubUnitMasterID);
		df_MonsterStatus subMonsterBMasterData = monsterDefineManager.GetMonsterStatus(b.SubUnitMasterID);
		
		if (subMonsterAMasterData != null && subMonsterBMasterData == null) { return ORDER_RESULT_EARLIER_A; }
		if (subMonsterAMasterData == null && subMonsterBMasterData != null) { return ORDER_RESULT_EARLIER_B; }
		
		// When neither entry has sub unit master data, the pair falls through to UserID.
		if (subMonsterAMasterData != null && subMonsterBMasterData != null)
		{
			if (subMonsterAMasterData.Attribute > subMonsterBMasterData.Attribute) { return ORDER_RESULT_EARLIER_B; }
			if (subMonsterAMasterData.Attribute < subMonsterBMasterData.Attribute) { return ORDER_RESULT_EARLIER_A; }
		}
		
		return CompareToUserID(a, b);
	}

	/// <summary>
	/// Higher main unit level first, then UserID.
	/// </summary>
	private int CompareToLevel(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		if (a.MainUnitLevel > b.MainUnitLevel) { return ORDER_RESULT_EARLIER_A; }
		if (a.MainUnitLevel < b.MainUnitLevel) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToUserID(a, b);
	}
	/// <summary>
	/// Higher UserRank first, then UserID.
	/// </summary>
	private int CompareToUserRank(FriendHelperStatusModel a, FriendHelperStatusModel b)
	{
		if (a.UserRank > b.UserRank) { return ORDER_RESULT_EARLIER_A; }
		if (a.UserRank < b.UserRank) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToUserID(a, b);
	}
	
	/// <summary>
	/// Builds a status object from the friend entry's flat fields so that the shared NowAll methods
	/// can compute totals; it is not stored anywhere.
	/// </summary>
	private MonsterStatusInfo GetMainMonsterStatusInfo(FriendHelperStatusModel friendStatusModel)
	{
		if (friendStatusModel.MainUnitMasterID == -1)
		{
			return null;
		}
		
		return new MonsterStatusInfo(friendStatusModel.MainUnitLevel,
		                             friendStatusModel.MainUnitHPPlus,
		                             friendStatusModel.MainUnitATKPlus,
		                             friendStatusModel.MainUnitRecoveryPlus,
		                             friendStatusModel.MainActiveSkillLv,
		                             friendStatusModel.MainUnitMasterID,
		                             null);
	}
	
	/// <summary>
	/// Unlike the main unit, the active skill level is passed as a fixed 1. A SubUnitMasterID of -1
	/// likewise means there is no sub unit.
	/// </summary>
	private MonsterStatusInfo GetSubMonsterStatusInfo(FriendHelperStatusModel friendStatusModel)
	{
		if (friendStatusModel.SubUnitMasterID == -1)
		{
			return null;
		}
		
		return new MonsterStatusInfo(friendStatusModel.SubUnitLevel,
		                             friendStatusModel.SubUnitHPPlus,
		                             friendStatusModel.SubUnitATKPlus,
		                             friendStatusModel.SubUnitRecoveryPlus,
		                             1,
		                             friendStatusModel.SubUnitMasterID,
		                             null);
	}
}

public class UnitListComparer : IComparer<BoxMonsterStatusInfo>
{
	/// <summary>
	/// The explicit numbers, not the declaration order, are the values: GetOrder is 3 even though
	/// it is listed first, and None stays 0.
	/// </summary>
	public enum UnitListSortAttribute
	{
		None,
		GetOrder	= 3,
		Favorite	= 1,		// お気に入り
		GodCase		= 2,		// ゴッドケース
		Level		= 4,
		Attribute	= 5,
		Type		= 6,
		Style		= 7,
		TotalPlus	= 8,		// 合計+値（ユニットランク？）
		HP			= 9,
		ATK			= 10,
		REC			= 11,
		Soul		= 12,
		GodPowerLevel = 13,
		AbilityCount = 14,
		Cost = 15,
	}
	
	public enum UnitListSortDirection
	{
		Forward,	// 正順
		Reverse,	// 逆順
	}
	
	private UnitListSortAttribute sortType;
	private UnitListSortDirection sortDirection;
	
	public UnitListComparer(UnitListSortAttribute sortType, UnitListSortDirection sortDirection)
	{
		this.sortType = sortType;
		this.sortDirection = sortDirection;
	}
	
	private const int ORDER_RESULT_EARLIER_A = -1;	// aが上位
	private const int ORDER_RESULT_EARLIER_B = 1;	// bが上位
	private const int ORDER_RESULT_NO_CHANGE = 0;	// 変化なし

	public int Compare(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		// no stays 0 for None and for any value the switch does not list, so such a sort defines
		// no order.
		int no = 0;
		switch (sortType) {
		case UnitListSortAttribute.GetOrder:
			no = CompareToGetOrder(a, b);
			break;
		case UnitListSortAttribute.Favorite:	// お気に入り
			no = CompareToFavorite(a, b);
			break;
		case UnitListSortAttribute.GodCase:		// ゴッドケース
			no = CompareToGodCase(a, b);
			break;
		case UnitListSortAttribute.Level:
			no = CompareToLevel(a, b);
			break;
		case UnitListSortAttribute.Attribute:
			no = CompareToAttribute(a, b);
			break;
		case UnitListSortAttribute.Type:
			no = CompareToType(a, b);
			break;
		case UnitListSortAttribute.Style:
			no = CompareToStyle(a, b);
			break;
		case UnitListSortAttribute.TotalPlus:	// 合計+値（ユニットランク？）
			no = CompareToTotalPlus(a, b);
			break;
		case UnitListSortAttribute.HP:
			no = CompareToHP(a, b);
			break;
		case UnitListSortAttribute.ATK:
			no = CompareToATK(a, b);
			break;
		case UnitListSortAttribute.REC:
			no = CompareToREC(a, b);
			break;
		case UnitListSortAttribute.Soul:	// ソウル
			no = CompareToSoul(a, b);
			break;
		case UnitListSortAttribute.GodPowerLevel:	// ゴッドスキルレベル
			no = CompareToGodPowerLevel(a, b);
			break;
		case UnitListSortAttribute.AbilityCount:
			no = CompareToAbilityCount(a, b);
			break;
		case UnitListSortAttribute.Cost:
			no = CompareToCost(a, b);
			break;
		}

		// Negation also flips the tiebreaks. Under Reverse, units with equal attributes are
		// ordered by descending picture-book ID, monster ID and Number. For example, a forward
		// result of -1 becomes 1.
		no = sortDirection == UnitListSortDirection.Forward ? no : no * (-1);

		return no;
	}
	
	/// <summary>
	/// Number ascending. This is the last step in the unit chain and the only one that can make two
	/// different units compare equal, which happens when their Numbers match as well.
	/// </summary>
	private int CompareToGetOrder(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.Number > b.MonsterStatus.Number) { return ORDER_RESULT_EARLIER_B; }
		if (a.MonsterStatus.Number < b.MonsterStatus.Number) { return ORDER_RESULT_EARLIER_A; }
		
		return ORDER_RESULT_NO_CHANGE;
	}
	/// <summary>
	/// PictureBookID ascending; used only as a tiebreaker inside CompareToAttribute.
	/// </summary>
	private int CompareToPictureBookNumber(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if(a.MonsterStatus.baseStatus.PictureBookID > b.MonsterStatus.baseStatus.PictureBookID) { return ORDER_RESULT_EARLIER_B; }
		if (a.MonsterStatus.baseStatus.PictureBookID < b.MonsterStatus.baseStatus.PictureBookID) { return ORDER_RESULT_EARLIER_A; }
		return ORDER_RESULT_NO_CHANGE;
	}
	/// <summary>
	/// MonsterID ascending, checked after the picture-book ID.
	/// </summary>
	private int CompareToMonsterID(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.MonsterID > b.MonsterStatus.MonsterID) { return ORDER_RESULT_EARLIER_B; }
		if (a.MonsterStatus.MonsterID < b.MonsterStatus.MonsterID) { return ORDER_RESULT_EARLIER_A; }
		return ORDER_RESULT_NO_CHANGE;
	}


	/// <summary>
	/// Favorites first, then the full attribute chain.
	/// </summary>
	private int CompareToFavorite(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.IsFavorite && !b.MonsterStatus.IsFavorite) { return ORDER_RESULT_EARLIER_A; }
		if (!a.MonsterStatus.IsFavorite && b.MonsterStatus.IsFavorite) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	/// <summary>
	/// GodCase compares baseStatus.Rare, with the higher value first.
	/// </summary>
	private int CompareToGodCase(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.baseStatus.Rare > b.MonsterStatus.baseStatus.Rare) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.baseStatus.Rare < b.MonsterStatus.baseStatus.Rare) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	private int CompareToLevel(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.Level > b.MonsterStatus.Level) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.Level < b.MonsterStatus.Level) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	/// <summary>
	/// Attribute ascending, then the tiebreak chain. Every unit comparison except GetOrder ends
	/// here, so changing this method changes the tie order of all of them.
	/// </summary>
	private int CompareToAttribute(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.baseStatus.Attribute > b.MonsterStatus.baseStatus.Attribute) { return ORDER_RESULT_EARLIER_B; }
		if (a.MonsterStatus.baseStatus.Attribute < b.MonsterStatus.baseStatus.Attribute) { return ORDER_RESULT_EARLIER_A; }

		//attribute順で揃いきれないとき用
		var zk = CompareToPictureBookNumber(a, b);
		if( zk != ORDER_RESULT_NO_CHANGE ){ return zk; }
		zk = CompareToMonsterID(a, b);
		if( zk != ORDER_RESULT_NO_CHANGE ){ return zk; }

		return CompareToGetOrder(a, b);
	}
	
	/// <summary>
	/// Tribe1 ascending, then Tribe2 ascending, then the attribute chain.
	/// </summary>
	private int CompareToType(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.baseStatus.Tribe1 > b.MonsterStatus.baseStatus.Tribe1) { return ORDER_RESULT_EARLIER_B; }
		if (a.MonsterStatus.baseStatus.Tribe1 < b.MonsterStatus.baseStatus.Tribe1) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.baseStatus.Tribe2 > b.MonsterStatus.baseStatus.Tribe2) { return ORDER_RESULT_EARLIER_B; }
		if (a.MonsterStatus.baseStatus.Tribe2 < b.MonsterStatus.baseStatus.Tribe2) { return ORDER_RESULT_EARLIER_A; }
		
		return CompareToAttribute(a, b);
	}
	
	private int CompareToStyle(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		// Style compares AttackType ascending.
		if (a.MonsterStatus.baseStatus.AttackType > b.MonsterStatus.baseStatus.AttackType) { return ORDER_RESULT_EARLIER_B; }
		if (a.MonsterStatus.baseStatus.AttackType < b.MonsterStatus.baseStatus.AttackType) { return ORDER_RESULT_EARLIER_A; }
		
		return CompareToAttribute(a, b);
	}
	
	/// <summary>
	/// Larger sum of the three plus values first: 10+5+0 = 15 sorts before 6+6+2 = 14.
	/// </summary>
	private int CompareToTotalPlus(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		int plusTotalA = a.MonsterStatus.HPPlus + a.MonsterStatus.ATKPlus + a.MonsterStatus.RECPlus;
		int plusTotalB = b.MonsterStatus.HPPlus + b.MonsterStatus.ATKPlus + b.MonsterStatus.RECPlus;
		if (plusTotalA > plusTotalB) { return ORDER_RESULT_EARLIER_A; }
		if (plusTotalA < plusTotalB) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	/// <summary>
	/// Larger NowAllHP first; each comparison calls it up to four times.
	/// </summary>
	private int CompareToHP(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.NowAllHP() > b.MonsterStatus.NowAllHP()) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.NowAllHP() < b.MonsterStatus.NowAllHP()) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	private int CompareToATK(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.NowAllATK() > b.MonsterStatus.NowAllATK()) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.NowAllATK() < b.MonsterStatus.NowAllATK()) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	private int CompareToREC(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.NowAllREC() > b.MonsterStatus.NowAllREC()) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.NowAllREC() < b.MonsterStatus.NowAllREC()) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	/// <summary>
	/// Soul compares NowBOMBPOW, with the larger value first.
	/// </summary>
	private int CompareToSoul(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.NowBOMBPOW() > b.MonsterStatus.NowBOMBPOW()) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.NowBOMBPOW() < b.MonsterStatus.NowBOMBPOW()) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	/// <summary>
	/// GodPowerLevel compares ActiveSkillLevel, with the higher level first.
	/// </summary>
	private int CompareToGodPowerLevel(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.ActiveSkillLevel > b.MonsterStatus.ActiveSkillLevel) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.ActiveSkillLevel < b.MonsterStatus.ActiveSkillLevel) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	/// <summary>
	/// AbilityCount compares PassiveSkillCount, with the larger count first.
	/// </summary>
	private int CompareToAbilityCount(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.PassiveSkillCount() > b.MonsterStatus.PassiveSkillCount()) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.PassiveSkillCount() < b.MonsterStatus.PassiveSkillCount()) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}
	
	/// <summary>
	/// Higher Cost first, then the attribute chain.
	/// </summary>
	private int CompareToCost(BoxMonsterStatusInfo a, BoxMonsterStatusInfo b)
	{
		if (a.MonsterStatus.baseStatus.Cost > b.MonsterStatus.baseStatus.Cost) { return ORDER_RESULT_EARLIER_A; }
		if (a.MonsterStatus.baseStatus.Cost < b.MonsterStatus.baseStatus.Cost) { return ORDER_RESULT_EARLIER_B; }
		
		return CompareToAttribute(a, b);
	}

}
