using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// Box機能マネージャー
/// </summary>
public partial class BoxManager : AbstractManager<BoxManager>
{
	/// <summary>
	/// ユニットソート属性辞書
	/// </summary>
	private Dictionary<AbilityFilterButtonType, List<BoxAbilityFilterAttribute>> abilityFilterTable;

	/// <summary>
	/// フィルタ属性リスト
	/// </summary>
	private Dictionary<BoxFilterAttribute, int> filter_args;

	/// <summary>
	/// モンスターのソート属性
	/// </summary>
	public UnitListComparer.UnitListSortAttribute NowSortAttribute{
		// Reads the pending SortAttributeDummy, which SetNowSortAttribute writes; BoxInfoSort
		// sorts by SortAttribute, and StartShowingScreenSort calls ApplySortParameter before it
		// rebuilds. Before BoxInitialize the dictionary is empty, so this lookup throws
		// KeyNotFoundException.
		get{ return sortParameters[sortCalledScreenType].SortAttributeDummy;}
	}
	public BoxSortType NowSortType{
		get{ return sortParameters[sortCalledScreenType].SortType;}
	}

	/// <summary>
	/// ソート方向
	/// </summary>
	public UnitListComparer.UnitListSortDirection NowSortDirection {
		get{ return nowSortDirection;}
	}

	/// <summary>
	/// ソート属性辞書
	/// </summary>
	private Dictionary<SortCalledScreenType, UnitSortParameter> sortParameters;

	/// <summary>
	/// One sort direction is shared by every screen, unlike the per-screen sortParameters entries,
	/// and it is not passed to SetSortLocalSaveInfo.
	/// </summary>
	private UnitListComparer.UnitListSortDirection nowSortDirection;
	private SortCalledScreenType sortCalledScreenType;

	/// <summary>
	/// Units keyed by box ID; null until BoxInitialize, and AddMyBox throws ArgumentException on a
	/// duplicate ID.
	/// </summary>
	private Dictionary<int, BoxMonsterStatusInfo> MyBox;
	/// <summary>
	/// Cached result of BoxInfoSort for sortCalledScreenType; null means it must be rebuilt on the
	/// next GetNowBoxInfo.
	/// </summary>
	private BoxMonsterStatusInfo[] NowBoxInfo;


	public BoxManager()
	{
		// Each button maps to all passive-skill tiers of its family, and a unit matches a button
		// if it has any one tier. All 25 AbilityFilterButtonType members have an entry, so looking
		// up a declared button cannot throw.
		abilityFilterTable =  new Dictionary<AbilityFilterButtonType, List<BoxAbilityFilterAttribute>>()
		{
			{AbilityFilterButtonType.PLUS_HP, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_HP_3,			// HPアップ+3%	
					BoxAbilityFilterAttribute.PLUS_HP_5				// HPアップ+5%	
				}},
			{AbilityFilterButtonType.PLUS_ATK, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_ATK_3,			// 攻撃力アップ+3%	
					BoxAbilityFilterAttribute.PLUS_ATK_5			// 攻撃力アップ+5%	
				}},
			{AbilityFilterButtonType.PLUS_REC, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_REC_3,			// 回復力アップ+3%	
					BoxAbilityFilterAttribute.PLUS_REC_5			// 回復力アップ+5%	
				}},
			{AbilityFilterButtonType.PLUS_SOUL, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_SOUL_3,			//ソウルブーストアップ　+3%	
					BoxAbilityFilterAttribute.PLUS_SOUL_5			//ソウルブーストアップ　+5%	
				}},
			{AbilityFilterButtonType.PLUS_HP_FIRE, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_HP_5_FIRE,		// HPアップ+5%	火	
					BoxAbilityFilterAttribute.PLUS_HP_10_FIRE		// HPアップ+10%	火	
				}},
			{AbilityFilterButtonType.PLUS_HP_WATER, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_HP_5_WATER,		// HPアップ+5%	水	
					BoxAbilityFilterAttribute.PLUS_HP_10_WATER		// HPアップ+10%	水	
				}},
			{AbilityFilterButtonType.PLUS_HP_WOOD, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_HP_5_WOOD,		// HPアップ+5%	木	
					BoxAbilityFilterAttribute.PLUS_HP_10_WOOD		// HPアップ+10%	木	
				}},
			{AbilityFilterButtonType.PLUS_HP_LIGHT, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_HP_5_LIGHT,		// HPアップ+5%	光	
					BoxAbilityFilterAttribute.PLUS_HP_10_LIGHT		// HPアップ+10%	光	
				}},
			{AbilityFilterButtonType.PLUS_HP_DARK, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_HP_5_DARK,		// HPアップ+5%	闇	
					BoxAbilityFilterAttribute.PLUS_HP_10_DARK		// HPアップ+10%	闇	
				}},
			{AbilityFilterButtonType.PLUS_ATK_FIRE, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_ATK_5_FIRE,		// 攻撃力アップ+5%	火	
					BoxAbilityFilterAttribute.PLUS_ATK_10_FIRE,		// 攻撃力アップ+10%	火	
					BoxAbilityFilterAttribute.PLUS_ATK_20_FIRE		// 攻撃力アップ+20%	火	
				}},
			{AbilityFilterButtonType.PLUS_ATK_WATER, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_ATK_5_WATER,		// 攻撃力アップ+5%	水
					BoxAbilityFilterAttribute.PLUS_ATK_10_WATER,	// 攻撃力アップ+10%	水
					BoxAbilityFilterAttribute.PLUS_ATK_20_WATER		// 攻撃力アップ+20%	水
				}},
			{AbilityFilterButtonType.PLUS_ATK_WOOD, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_ATK_5_WOOD,		// 攻撃力アップ+5%	木
					BoxAbilityFilterAttribute.PLUS_ATK_10_WOOD,		// 攻撃力アップ+10%	木
					BoxAbilityFilterAttribute.PLUS_ATK_20_WOOD		// 攻撃力アップ+20%	木
				}},
			{AbilityFilterButtonType.PLUS_ATK_LIGHT, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_ATK_5_LIGHT,		// 攻撃力アップ+5%	光
					BoxAbilityFilterAttribute.PLUS_ATK_10_LIGHT,	// 攻撃力アップ+10%	光
					BoxAbilityFilterAttribute.PLUS_ATK_20_LIGHT		// 攻撃力アップ+20%	光
				}},
			{AbilityFilterButtonType.PLUS_ATK_DARK, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_ATK_5_DARK,		// 攻撃力アップ+5%	闇
					BoxAbilityFilterAttribute.PLUS_ATK_10_DARK,		// 攻撃力アップ+10%	闇
					BoxAbilityFilterAttribute.PLUS_ATK_20_DARK		// 攻撃力アップ+20%	闇
				}},
			{AbilityFilterButtonType.PLUS_REC_FIRE, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_REC_5_FIRE,		// 回復力アップ+5%	火	
					BoxAbilityFilterAttribute.PLUS_REC_10_FIRE		// 回復力アップ+10%	火	
				}},
			{AbilityFilterButtonType.PLUS_REC_WATER, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_REC_5_WATER,		// 回復力アップ+5%	水	
					BoxAbilityFilterAttribute.PLUS_REC_10_WATER		// 回復力アップ+10%	水	
				}},
			{AbilityFilterButtonType.PLUS_REC_WOOD, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_REC_5_WOOD,		// 回復力アップ+5%	木	
					BoxAbilityFilterAttribute.PLUS_REC_10_WOOD		// 回復力アップ+10%	木	
				}},
			{AbilityFilterButtonType.PLUS_REC_LIGHT, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_REC_5_LIGHT,		// 回復力アップ+5%	光	
					BoxAbilityFilterAttribute.PLUS_REC_10_LIGHT		// 回復力アップ+10%	光	
				}},
			{AbilityFilterButtonType.PLUS_REC_DARK, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_REC_5_DARK,		// 回復力アップ+5%	闇 
					BoxAbilityFilterAttribute.PLUS_REC_10_DARK	// 回復力アップ+10%	闇
				}},
			{AbilityFilterButtonType.PLUS_SOUL_FIRE, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_SOUL_5_FIRE,		// ソウルブーストアップ　+5%	火
					BoxAbilityFilterAttribute.PLUS_SOUL_10_FIRE		// ソウルブーストアップ　+10%	火
				}},
			{AbilityFilterButtonType.PLUS_SOUL_WATER, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_SOUL_5_WATER,	// ソウルブーストアップ　+5%	水
					BoxAbilityFilterAttribute.PLUS_SOUL_10_WATER	// ソウルブーストアップ　+10%	水
				}},
			{AbilityFilterButtonType.PLUS_SOUL_WOOD, new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_SOUL_5_WOOD,		// ソウルブーストアップ　+5%	木
					BoxAbilityFilterAttribute.PLUS_SOUL_10_WOOD	// ソウルブーストアップ　+10%	木
				}},
			{AbilityFilterButtonType.PLUS_SOUL_LIGHT,new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_SOUL_5_LIGHT,	// ソウルブーストアップ　+5%	光
					BoxAbilityFilterAttribute.PLUS_SOUL_10_LIGHT	// ソウルブーストアップ　+10%	光
				}},
			{AbilityFilterButtonType.PLUS_SOUL_DARK,new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.PLUS_SOUL_5_DARK,	// ソウルブーストアップ　+5%	闇
					BoxAbilityFilterAttribute.PLUS_SOUL_10_DARK	// ソウルブーストアップ　+10%	闇
				}},
			{AbilityFilterButtonType.ANTI_PARALYZE,new List<BoxAbilityFilterAttribute>{
					BoxAbilityFilterAttribute.ANTI_PARALYZE	// 麻痺無効
				}}
		};

		// Maps each filter button to the raw value compared with baseStatus: elements 0–4 against
		// Attribute, Slash/Assult/Blow 0–2 against AttackType, and tribes 1–8 against
		// Tribe1/Tribe2. These follow the order of UnitAttribute, UnitAttackType and UnitTribe;
		// for example, Leaf matches Attribute 2.
		filter_args = new Dictionary<BoxFilterAttribute, int>() {
				{BoxFilterAttribute.Fire,0},
				{BoxFilterAttribute.Water,1},
				{BoxFilterAttribute.Leaf,2},
				{BoxFilterAttribute.Shine,3},
				{BoxFilterAttribute.Dark,4},
				{BoxFilterAttribute.Assult,1},
				{BoxFilterAttribute.Blow,2},
				{BoxFilterAttribute.Slash,0},
				{BoxFilterAttribute.Create,1},
				{BoxFilterAttribute.Death,2},
				{BoxFilterAttribute.NinetyNine,3},
				{BoxFilterAttribute.Dragon,4},
				{BoxFilterAttribute.Amuse,5},
				{BoxFilterAttribute.Berserk,6},
				{BoxFilterAttribute.Godlike,7},
				{BoxFilterAttribute.Mystic,8},
		};

    	// Empty until BoxInitialize fills one entry per screen; saveInfo is created here so that
    	// SaveInfo and BoxInitialize work even if SetSaveInfo is never called.
    	sortParameters = new Dictionary<SortCalledScreenType, UnitSortParameter>();
    	saveInfo = new List<SortLocalSaveInfo>();
	}

	public SortLocalSaveInfo[] SaveInfo{
		// ToArray returns a new array, so resizing or replacing its slots does not change
		// saveInfo, though the elements are shared objects.
		get{ return saveInfo.ToArray();}
	}

	public int BoxMaxMonsterCount{
		get{ return boxMaxMonsterCount;}
	}
	public void SetBoxMaxCount(int Max)
	{
		// Stored as given; nothing in this class checks it against NowBoxMonsterCount.
		boxMaxMonsterCount = Max;	
	}

	public int NowBoxMonsterCount{
		// Needs BoxInitialize first, because MyBox is null until then.
		get{ return MyBox.Count;}
	}

	public void BoxClear()
	{
		// Keeps sort settings; clearing NowBoxInfo forces the next GetNowBoxInfo to rebuild from
		// the now-empty box.
		MyBox.Clear();
		NowBoxInfo = null;
	}

	public void ClearTeamFlg()
	{
		// Only the values are changed, not the keys, so enumerating Keys while calling
		// TeamFlgClear stays valid.
		IEnumerator<int> keyList = MyBox.Keys.GetEnumerator();
		while(keyList.MoveNext())
		{
			MyBox[keyList.Current].TeamFlgClear();
		}
	}

	public void AddMyBox(int MyNumber, MonsterStatusInfo Info)
	{
		// Dictionary.Add throws if MyNumber is already present; the cached NowBoxInfo is not
		// invalidated here.
		MyBox.Add(MyNumber, new BoxMonsterStatusInfo(MyNumber, Info));	
	}

	public void BoxInitialize()
	{
		// Replaces the box and all screen settings, so units added earlier are dropped.
		MyBox = new Dictionary<int, BoxMonsterStatusInfo>();
		sortParameters = new Dictionary<SortCalledScreenType, UnitSortParameter>();
		
		// Creates one default entry for each screen from 0 to Count−1, so every later lookup by
		// screen type finds a key.
		for(int screenType=0; screenType<(int)SortCalledScreenType.Count; ++screenType)
		{
			sortParameters.Add((SortCalledScreenType)screenType, new UnitSortParameter());
		}

		// Saved entries overwrite the defaults; null entries are skipped, and a later entry with
		// the same screenType wins.
		for(int i=0; i<saveInfo.Count; ++i)
		{
			if(saveInfo[i] != null)
			{
				sortParameters[(SortCalledScreenType)saveInfo[i].screenType] = new UnitSortParameter(saveInfo[i]);
			}
		}
	}

	/// <summary>
	/// ユニットソート属性辞書のアクセスキー
	/// </summary>
	public BoxFilterAttribute[] GetOnBoxFilterAttributeToArray()
	{
		// Returns the current screen's pending filter buttons, not the AttributeFilters that
		// BoxInfoSort uses.
		return sortParameters[sortCalledScreenType].GetAttributeFiltersDummy();
	}
	
	/// <summary>
	/// ユニットソート属性辞書のアクセスキー(アビリティフィルタ用)
	/// </summary>
	public AbilityFilterButtonType[] GetEnabledAbilityFilterButtons()
	{
		return sortParameters[sortCalledScreenType].GetAbilityFilterButtonTypesDummy();
	}
	
	/// <summary>
	/// ソート属性ステータスをスイッチ
	/// </summary>
	public void SwitchNowFilterAttribute(BoxFilterAttribute type)
	{
		// Toggles a button on the current screen only; NowBoxInfo is unchanged until
		// StartShowingScreenSort rebuilds it.
		sortParameters[sortCalledScreenType].SwitchFilterAttribute(type);
	}
	
	/// <summary>
	/// ソート属性ステータスをスイッチ(アビリティフィルタ用)
	/// </summary>
	public void SwitchNowAbilityFilterAttribute(AbilityFilterButtonType type)
	{
		sortParameters[sortCalledScreenType].SwitchAbilityFilterButtonTypes(type);
	}
	
	/// <summary>
	/// ソート方向をスイッチ
	/// </summary>
	public void SwitchNowSortDirection()
	{
		// Any value other than Forward or Reverse is left unchanged; the new direction affects the
		// next rebuild on every screen.
		switch( nowSortDirection ){
			case UnitListComparer.UnitListSortDirection.Forward: nowSortDirection = UnitListComparer.UnitListSortDirection.Reverse; break;
			case UnitListComparer.UnitListSortDirection.Reverse: nowSortDirection = UnitListComparer.UnitListSortDirection.Forward; break;
		}
	}
	
	/// <summary>
	/// ソート属性を設定する
	/// </summary>
	public void SetNowSortAttribute(UnitListComparer.UnitListSortAttribute type)
	{
		sortParameters[sortCalledScreenType].SortAttributeDummy = type;
	}
	
	public void SetNowSortType(BoxSortType type)
	{
		sortParameters[sortCalledScreenType].SortType = type;
	}
	
	/// <summary>
	/// ソート状態で画面を表示する
	/// </summary>
	public void StartShowingScreenSort()
	{
		// Apply must come before BoxInfoUpdate so that BoxInfoSort reads the newly applied
		// attribute and filters.
		sortParameters[sortCalledScreenType].ApplySortParameter();
		BoxInfoUpdate(sortCalledScreenType);
		
		//ソート情報を保存　保存後、データーをセーブする
		saveInfo.Clear();
		// saveInfo is rebuilt from scratch with one entry per screen in sortParameters, so it
		// holds Count entries after BoxInitialize.
		foreach(KeyValuePair<SortCalledScreenType, UnitSortParameter> sortCalled in sortParameters)
		{
			SortLocalSaveInfo info = new SortLocalSaveInfo();
			info.SetSortLocalSaveInfo(sortCalled.Key, sortCalled.Value);
			saveInfo.Add(info);
		}
		NewGameManager.GetInstance().SavePlayerInfo();
	}
	
	/// <summary>
	/// ソート状態をキャンセルする
	/// </summary>
	public void CancelShowingScreenSort()
	{
		// Only the parameter object is affected; NowBoxInfo keeps the last applied result.
		sortParameters[sortCalledScreenType].CancelSortParameter();
	}
	
	/// <summary>
	/// ソート状態に対するフィルタをクリアする
	/// </summary>
	public void ClearShowingScreenFilter()
	{
		sortParameters[sortCalledScreenType].ClearFilter();
	}

	/// <summary>
	/// 売却一覧画でのパーツの状態取得
	/// </summary>
	/// <returns>パーツオブジェクトの状態</returns>
	public int GetBoxMonsterPartsTypeforBoxID_Sale(int BoxID)
	{
		// Only one of Team, TeamSub, Helper, Select or Favorite is set, in that order of priority,
		// and Team outranks TeamSub. An unknown ID returns 0.
		int state = (int)BoxMonsterState.None;
		BoxMonsterStatusInfo boxInfo = GetBoxInfoForID(BoxID);
		
		if(boxInfo != null)
		{
			if(boxInfo.TeamIn) 	// チーム編成に含まれる判定
			{
				if(boxInfo.TeamIn_Main)	// チーム編成にメインに含まれる場合
				{
					state |= (int)BoxMonsterState.Team;
				}
				else if(boxInfo.TeamIn_Sub)	// チーム編成にサブに含まれる場合
				{
					state |= (int)BoxMonsterState.TeamSub;
				}
			}
			else if(boxInfo.MyHelperIn){ state |= (int)BoxMonsterState.Helper;}	// ヘルパー編成に含まれる判定
			else if(boxInfo.BoxSelectFlg){ state |= (int)BoxMonsterState.Select;}	// 選択候補中のモンスター
			else if(boxInfo.MonsterStatus.IsFavorite){ state |= (int)BoxMonsterState.Favorite;}
				
			// Sale is added only when no earlier state was set. For example, a plain unit selected
			// for sale gives Sale | Level = 1 | 128 = 129, while a favorite selected for sale
			// gives Favorite | Level = 136.
			if(state == (int)BoxMonsterState.None && AbstractManager<SaleManager>.GetInstance().GetSelectCountforBoxID(BoxID) != 0)
			{
				state |= (int)BoxMonsterState.Sale;
			}
			
			// Level is added for every unit found in the box.
			state |= (int)BoxMonsterState.Level;
		}
		
		
		return state;
	}
	
	/// <summary>
	/// チーム編成中のパーツの状態取得
	/// </summary>
	/// <returns>パーツオブジェクトの状態</returns>
	public int GetBoxMonsterPartsTypeforBoxID_Team(int BoxID)
	{
		// Unlike the sale version, this one considers only the currently selected team, so a unit
		// in another team gets no team flag. BoxID must exist, because CheckNowTeamIn dereferences
		// boxInfo.
		int state = (int)BoxMonsterState.None;
		BoxMonsterStatusInfo boxInfo = GetBoxInfoForID(BoxID);
		
		if( CheckNowTeamIn( boxInfo ) )
		{
			if( CheckNowTeamInMain( boxInfo ) )
			{
				state |= (int)BoxMonsterState.Team;
			}
			else
			{
				// Any unit in the current team that is not in its main part is marked TeamSub,
				// without calling CheckNowTeamInSub.
				state |= (int)BoxMonsterState.TeamSub;
			}
		}
		else if(boxInfo.BoxSelectFlg){ state |= (int)BoxMonsterState.Select;}	// 選択候補中のモンスター
		
		return state;
	}
	
	private bool CheckNowTeamIn(BoxMonsterStatusInfo info)
	{
		if(info.TeamIn)
		{
			for(int i=0; i<info.TeamNubers.Length; ++i)
			{
				// Compares each team number of the unit with the selected team number read from
				// PlayerInfoManager; the first match returns true.
				if(info.TeamNubers[i] == PlayerInfoManager.GetInstance().GetNowSelectTeamNumber)
				{
					return true;	
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Same scan as CheckNowTeamIn, restricted to TeamNubers_Main, with the selected team number
	/// read once.
	/// </summary>
	private bool CheckNowTeamInMain(BoxMonsterStatusInfo info)
	{
		if(info.TeamIn_Main)
		{
			int nowTeam = PlayerInfoManager.GetInstance().GetNowSelectTeamNumber;
			for(int i=0; i<info.TeamNubers_Main.Length; ++i)
			{
				if(info.TeamNubers_Main[i] == nowTeam)
				{
					return true;	
				}	
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Same scan over TeamNubers_Sub, gated by TeamIn_Sub.
	/// </summary>
	private bool CheckNowTeamInSub(BoxMonsterStatusInfo info)
	{
		if(info.TeamIn_Sub)
		{
			int nowTeam = PlayerInfoManager.GetInstance().GetNowSelectTeamNumber;
			for(int i=0; i<info.TeamNubers_Sub.Length; ++i)
			{
				if(info.TeamNubers_Sub[i] == nowTeam)
				{
					return true;	
				}	
			}
		}
		
		return false;
	}
	
	public BoxMonsterStatusInfo GetBoxInfoForID(int BoxID)
	{
		// Returns null for an unknown ID; GetBoxMonsterPartsTypeforBoxID_Sale relies on this.
		if(MyBox.ContainsKey(BoxID))
		{
			return MyBox[BoxID];	
		}
		return null;
	}
	
	/// <summary>
	/// ボックスが管理しているユニット情報の取得
	/// </summary>
	public BoxMonsterStatusInfo[] GetNowBoxInfo()
	{
		return GetNowBoxInfo(sortCalledScreenType);
	}
	
	/// <summary>
	/// ボックスが管理しているユニット情報の取得
	/// </summary>
	public BoxMonsterStatusInfo[] GetNowBoxInfo(SortCalledScreenType screenType)
	{
		// Rebuilds only when the cache is empty or the screen changes. AddMyBox does not clear the
		// cache, so units added since the last rebuild stay hidden until BoxClear, a screen change
		// or StartShowingScreenSort.
		if(NowBoxInfo == null || sortCalledScreenType != screenType)
		{
			sortCalledScreenType = screenType;
			BoxInfoUpdate(screenType);
		}
		return NowBoxInfo;
	}
	
	/// <summary>
	/// ボックス情報の更新
	/// </summary>
	private void BoxInfoUpdate(SortCalledScreenType screenType)
	{
		NowBoxInfo = BoxInfoSort(screenType);
	}
	
	/// <summary>
	/// ボックス情報の取得 番号指定の物を
	/// </summary>
	public BoxMonsterStatusInfo GetBoxInfoForBoxNum(int BoxNum)
	{
		// BoxNum indexes the sorted, filtered array, not a box ID; it throws if NowBoxInfo is null
		// or the index is out of range.
		return NowBoxInfo[BoxNum];
	}
	
	
	/// <summary>
	/// ボックス情報のソート
	/// </summary>
	private BoxMonsterStatusInfo[] BoxInfoSort(SortCalledScreenType screenType)
	{
		BoxMonsterStatusInfo[] rlist = GetBoxInfo();


		List<BoxMonsterStatusInfo> statusInfoList = new List<BoxMonsterStatusInfo>(rlist);
		// Sorting comes first; the LINQ filters keep element order, so the result stays sorted.
		// List.Sort is not stable, so equal keys may change places between rebuilds.
		statusInfoList.Sort(new UnitListComparer(sortParameters[screenType].SortAttribute, nowSortDirection));
		// Uses the applied AttributeFilters and AbilityFilterButtonTypes, not the pending values
		// behind the Dummy getters.
		statusInfoList = ExecFilter(statusInfoList, sortParameters[screenType].AttributeFilters);
		statusInfoList = ExecFilterAbility(statusInfoList, sortParameters[screenType].AbilityFilterButtonTypes);

		return statusInfoList.ToArray();
	}
	
	/// <summary>
	/// ボックスにBoxMonsterStatusInfoを配列にして返す
	/// </summary>
	private BoxMonsterStatusInfo[] GetBoxInfo()
	{
		// Dictionary enumeration order is not defined; BoxInfoSort sets the final order.
		List<BoxMonsterStatusInfo> ret = new List<BoxMonsterStatusInfo>();
		
		IEnumerator<int> keyList = MyBox.Keys.GetEnumerator();
		while(keyList.MoveNext())
		{
			ret.Add(MyBox[keyList.Current]);
		}
		
		return ret.ToArray();
	}

	//ボックスにいるかどうか判定
	public bool SearchBoxMonster(int BoxID)
	{
		if(MyBox.ContainsKey(BoxID))
		{
			return true;	
		}
		return false;
	}
	
	/// <summary>
	/// フィルタリング実行
	/// </summary>
	private List<BoxMonsterStatusInfo> ExecFilter(List<BoxMonsterStatusInfo> _list, List<BoxFilterAttribute> _filterList)
	{
		List<BoxMonsterStatusInfo> statusInfoList = new List<BoxMonsterStatusInfo>(_list);
		// Splits filter buttons by their numeric ranges from BoxFilterAttribute: 101–105 element,
		// 106–108 attack style, 109–116 tribe. Values are OR-ed within a group and AND-ed across
		// groups.
		List<BoxFilterAttribute> attributeFilter = (
			from a in _filterList
			where (int)a >= 101 && (int)a <= 105
			select a).ToList();
		
		List<BoxFilterAttribute> styleFilter = (
			from a in _filterList
			where (int)a >= 106 && (int)a <= 108
			select a).ToList();
		
		List<BoxFilterAttribute> typeFilter = (
			from a in _filterList
			where (int)a >= 109 && (int)a <= 116
			select a).ToList();
		
		// An empty group applies no restriction; for example, Fire + Water + Slash keeps units
		// with Attribute 0 or 1 and AttackType 0.
		if(attributeFilter.Count > 0)
		{
			statusInfoList = (
				from a in statusInfoList
				where 	new Func<bool>( () => {
							bool ret = false;
							foreach (BoxFilterAttribute f in attributeFilter) {
								ret |= a.MonsterStatus.baseStatus.Attribute == filter_args [f];
							}
							return ret;
						}) ()
				select a).ToList();
		}
		
		if(styleFilter.Count > 0)
		{
			statusInfoList = (
				from a in statusInfoList
				where 	new Func<bool>( () => {
							bool ret = false;
							foreach( BoxFilterAttribute f in styleFilter ){
								ret |= a.MonsterStatus.baseStatus.AttackType == filter_args[f];
							}
							return ret;
						}) ()
				select a).ToList();
		}
		
		if(typeFilter.Count > 0)
		{
			statusInfoList = (
				from a in statusInfoList
				where 	new Func<bool>( () => {
							bool ret = false;
							foreach( BoxFilterAttribute f in typeFilter ){
								// A unit passes if either of its two tribes equals the filter
								// value.
								ret |= a.MonsterStatus.baseStatus.Tribe1 == filter_args[f];
								ret |= a.MonsterStatus.baseStatus.Tribe2 == filter_args[f];
							}
							return ret;
						}) ()
				select a).ToList();
		}

		return statusInfoList;
	}
	
	/// <summary>
	/// アビリティフィルタ実行
	/// </summary>
	private List<BoxMonsterStatusInfo> ExecFilterAbility(List<BoxMonsterStatusInfo> _list, List<AbilityFilterButtonType> _filterList)
	{
		List<BoxMonsterStatusInfo> ret = new List<BoxMonsterStatusInfo>(_list);
		// With no ability buttons selected, every unit is kept.
		if(_filterList.Count == 0) return ret;
		
		ret = (
			from info in ret
			where 	new Func<bool>( () => {
						// A unit passes if it has any tier of any selected button; for example,
						// with PLUS_ATK_FIRE selected, a unit with PLUS_ATK_20_FIRE matches, and
						// the int value of the enum is what ContainPassiveSkill receives.
						foreach( AbilityFilterButtonType button in _filterList ){
							foreach( BoxAbilityFilterAttribute attr in abilityFilterTable[ button ] ){
								// 対象のアビリティがスキルリストに含まれているか
								if( info.MonsterStatus.ContainPassiveSkill((int)attr) ) {
									return true ;
								}
							}
						}
						return false;
					}) ()
			select info
			).ToList();
		
		return ret;
	}
	
	public void SetSaveInfo(SortLocalSaveInfo[] saveInfo)
	{
		// A null argument keeps the existing list; the values affect sortParameters only when
		// BoxInitialize runs afterwards.
		if(saveInfo != null)
		{
			this.saveInfo = new List<SortLocalSaveInfo>(saveInfo);
		}
	}
	private List<SortLocalSaveInfo> saveInfo;

	/// <summary>
	/// 0 until SetBoxMaxCount is called.
	/// </summary>
	int boxMaxMonsterCount;
}
