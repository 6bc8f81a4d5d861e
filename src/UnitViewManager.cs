/*
 * Remembers which unit the unit detail screen should show and which skill tab it opens on. A unit
 * is given either as status objects or as box ids that are resolved through BoxManager on each
 * read, with -1 meaning none; a sub unit can be set alongside the main one for the two-unit case.
 * Initialize builds the map from screen group to default skill tab once, and
 * SetInitSkillTabTypeGroup picks the group and resets the current tab from that map.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitViewManager : AbstractManager<UnitViewManager> {
	//表示するUnitの情報
	private MonsterStatusInfo				viewMonsterInfo;
	/// <summary>
	/// Sub unit; null unless the two-argument SetViewMonsterInfo set it.
	/// </summary>
	private MonsterStatusInfo				viewMonsterInfo_Sub;
	//表示するユニットデータを参照する画面 default = team
	public enum UnitDetailsScreenGroup {
		Team,
		Gacha,
		Shop,
		PictureBook,
		Quest,
		Helper,
		Friend,
		Max,
	}
	/// <summary>
	/// Screen group the detail screen was opened from; selects the entry in InitSkillTabTypeDict.
	/// </summary>
	UnitDetailsScreenGroup					now_unit_details_screen_group;
	
	public UnitDetailsScreenGroup			NowUnitDetailsScreenGroup				{ get { return now_unit_details_screen_group; } }

	//タブの初期ボタンタイプ
	public SkillTabButtonType	InitSkillTabTypeTeam;
	public SkillTabButtonType	InitSkillTabTypePictureBook;
	public SkillTabButtonType	InitSkillTabTypeQuest;
	public SkillTabButtonType	InitSkillTabTypeHelper;
	public SkillTabButtonType	InitSkillTabTypeFriend;

	Dictionary<UnitDetailsScreenGroup, SkillTabButtonType> InitSkillTabTypeDict;
	/// <summary>
	/// Default tab of the current group; the map is built in Initialize and released in OnDestroy.
	/// </summary>
	public SkillTabButtonType	InitSkillTabType						{ get { return InitSkillTabTypeDict[now_unit_details_screen_group]; } }

	SkillTabButtonType							now_skill_tab_type;
	public SkillTabButtonType					NowSkillTabType							{ get { return now_skill_tab_type; }}

	public bool									ShowFavoriteIcon { get; private set; }	// お気に入りアイコンを出すかどうか

	public bool									SubjButtonOn { get; private set; }		// ユニットに被りがある時に、被り素材にしては行けないユニットの選択を防ぐためのフラグ

	/// <summary>
	/// -1 means no unit, and GetViewMonster01Info then returns null without asking BoxManager.
	/// </summary>
	int											viewMonster01Info = -1;					// ボックスから選ばれたユニットの情報
	int											viewMonster01Info_Sub = -1;				// 被ってしまっているユニットがいる場合

	/// <summary>
	/// 初期化
	/// </summary>
	public void Awake() {
		viewMonsterInfo = null;
		viewMonsterInfo_Sub = null;
		viewMonster01Info = -1;
		viewMonster01Info_Sub = -1;
		// Defaults to true so the selection guard is on until a caller turns it off.
		SubjButtonOn = true;

		Initialize();
	}

	public override void OnDestroy() {
		if (InitSkillTabTypeDict != null) {
			InitSkillTabTypeDict.Clear();
			InitSkillTabTypeDict = null;
		}
		base.OnDestroy();
	}

	/// <summary>
	/// 表示するユニットの情報を生成後に設置する
	/// </summary>
	public void SetViewMonsterInfo( MonsterStatusInfo Info, bool showFavorite = true, bool subjButton = true) {
		viewMonsterInfo = Info;
		// The single-unit form clears the sub unit so a previous pair does not carry over.
		viewMonsterInfo_Sub = null;
		ShowFavoriteIcon = showFavorite;
		SubjButtonOn = subjButton;
	}

	/// <summary>
	/// 表示するユニットの情報を生成後に設置する(合成画面用)
	/// </summary>
	public void SetViewMonsterInfo( MonsterStatusInfo Info_Main ,MonsterStatusInfo Info_Sub ) {
		// Leaves ShowFavoriteIcon and SubjButtonOn as they were.
		viewMonsterInfo = Info_Main;
		viewMonsterInfo_Sub = Info_Sub;
	}
	
	/// <summary>
	/// 表示するユニットの情報を取得する
	/// </summary>
	/// <returns></returns>
	public MonsterStatusInfo GetViewMonsterInfo() {
		return viewMonsterInfo;
	}

	/// <summary>
	/// 表示するユニットの情報を取得する
	/// </summary>
	/// <returns></returns>
	public MonsterStatusInfo GetViewMonsterInfo_Sub() {
		return viewMonsterInfo_Sub;
	}

	/// <summary>
	/// 選択したユニットのグローバルIDを設定する(表示する情報がボックスの中のユニット)
	/// </summary>
	/// <param name="BoxID"></param>
	public void SetViewMonster01Info( int BoxID) {
		viewMonster01Info = BoxID;
		// Clears the sub id so the sub lookup returns null.
		viewMonster01Info_Sub = -1;
	}
	
	/// <summary>
	/// 選択したユニットのグローバルIDを設定する(表示する情報がボックスの中のユニット)
	/// </summary>
	/// <param name="Info_Main"></param>
	/// <param name="Info_Sub"></param>
	public void SetViewMonster01Info( int Info_Main,int Info_Sub ) {
		viewMonster01Info = Info_Main;
		viewMonster01Info_Sub = Info_Sub;
	}
	
	/// <summary>
	/// メインのユニットの情報を取得する(表示する情報がボックスの中のユニット)
	/// </summary>
	/// <returns></returns>
	public BoxMonsterStatusInfo GetViewMonster01Info() {
		if(viewMonster01Info != -1){
			return AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(viewMonster01Info);
		}
		return null;
	}
	
	
	/// <summary>
	/// サブのユニットの情報を取得する(表示する情報がボックスの中のユニット)
	/// </summary>
	/// <returns></returns>
	public BoxMonsterStatusInfo GetViewMonster01Info_Sub() {
		if(viewMonster01Info_Sub != -1){
			return AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(viewMonster01Info_Sub);
		}
		return null;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize() {
		// Built once from the tab fields as they are at this moment; later changes to those fields
		// do not reach the map. Gacha and Shop share the picture-book default, and Max has no
		// entry.
		if (InitSkillTabTypeDict == null) {
			InitSkillTabTypeDict = new Dictionary<UnitDetailsScreenGroup, SkillTabButtonType>();
			InitSkillTabTypeDict.Add(UnitDetailsScreenGroup.Team, InitSkillTabTypeTeam);
			InitSkillTabTypeDict.Add(UnitDetailsScreenGroup.Gacha, InitSkillTabTypePictureBook);
			InitSkillTabTypeDict.Add(UnitDetailsScreenGroup.Shop, InitSkillTabTypePictureBook);
			InitSkillTabTypeDict.Add(UnitDetailsScreenGroup.PictureBook, InitSkillTabTypePictureBook);
			InitSkillTabTypeDict.Add(UnitDetailsScreenGroup.Quest, InitSkillTabTypeQuest);
			InitSkillTabTypeDict.Add(UnitDetailsScreenGroup.Helper, InitSkillTabTypeHelper);
			InitSkillTabTypeDict.Add(UnitDetailsScreenGroup.Friend, InitSkillTabTypeFriend);
		}
		// Each call resets group to Team and tab to ActiveSkill, even when the map already exists.
		now_unit_details_screen_group = UnitDetailsScreenGroup.Team;
		now_skill_tab_type = SkillTabButtonType.ActiveSkill;
	}

	/// <summary>
	/// 生成したScreenタイプから(大体の)初期値を取得
	/// </summary>
	/// <param name="ScreenType"></param>
	public void SetInitSkillTabTypeGroup( HomeFactory.HomeScreenType ScreenType ) {
		UnitDetailsScreenGroup next = UnitDetailsScreenGroup.Team;
		switch (ScreenType) {
		case HomeFactory.HomeScreenType.Quest:	next =	UnitDetailsScreenGroup.Quest;	break;
		case HomeFactory.HomeScreenType.Team:	next =	UnitDetailsScreenGroup.Team;	break;
		case HomeFactory.HomeScreenType.Gatya:	next =	UnitDetailsScreenGroup.Gacha;	break;
		case HomeFactory.HomeScreenType.Shop:	next =	UnitDetailsScreenGroup.Shop;	break;
		// Screen types other than these four leave group and tab unchanged.
		default:																			return;
		}
		SetInitSkillTabTypeGroup(next);
	}

	/// <summary>
	/// ユニットの参照元を更新
	/// </summary>
	/// <param name="group"></param>
	public void SetInitSkillTabTypeGroup( UnitDetailsScreenGroup group, bool fource = false ) {
		// Groups without an entry, such as Max, are ignored; re-selecting the current group does
		// nothing unless fource is true.
		if (!InitSkillTabTypeDict.ContainsKey( group ) || (!fource && now_unit_details_screen_group == group) )
			return;
		now_unit_details_screen_group = group;
		// A stored default whose numeric value is 3 or more is replaced by ActiveSkill in the map
		// itself, so it stays replaced for later calls.
		if ((int)InitSkillTabTypeDict[group] >= 3) {
			InitSkillTabTypeDict[group] = SkillTabButtonType.ActiveSkill;
		}
		now_skill_tab_type = InitSkillTabTypeDict[group];
	}

	/// <summary>
	/// 戻る際のタブ情報
	/// </summary>
	/// <param name="ActiveTabType"></param>
	public void SetNowSkillTabType(SkillTabButtonType ActiveTabType) {
		// Overrides the current tab without touching the group or its stored default.
		now_skill_tab_type = ActiveTabType;
	}
}
