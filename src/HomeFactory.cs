/*
 * Caches prefab model components for the home screen categories (Home, Quest, Team, Gatya, Shop,
 * Other, ExtraView, ExtraScreen) and the shared parts set, and builds instances from them.
 * PrefabLoad(type, Finish) works out which categories a screen needs, unloads the ones in
 * NowLoadType that are no longer wanted, and loads the missing ones one at a time through
 * ResourcesLoadManager. Initialize then indexes each category's entries by StateID.
 * CreateInnerScreen reads those indexes and records MoveScreen clones per category, so
 * PrefabDestroy can remove them with their category. LoadWorldGraphic and CreateChapterGraphic
 * build tk2dSprite objects for chapter maps.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Home factory. ホーム画面のプレハブを生成するクラス
/// </summary>
public class HomeFactory : AbstractManager<HomeFactory>
{
	#region New
	/// <summary>
	/// Prefix for every window-inner model path; it is joined to each model name with no separator
	/// added.
	/// </summary>
	public string RecourcesFolderName_WindowInner = "";
	
	/// <summary>
	/// The prefabs model name. New_Home生成用プレハブの名前
	/// </summary>
	public string HomePrefabsModelName = "";
	
	/// <summary>
	/// The home prefabs. New_Home生成用プレハブのモデル
	/// </summary>
	HomeWindowInnerPrefabsModel HomePrefabs = null;
	
	/// <summary>
	/// The prefabs model name. New_Quest生成用プレハブの名前
	/// </summary>
	public string QuestPrefabsModelName = "";
	
	/// <summary>
	/// The quest prefabs. New_Quest生成用プレハブのモデル
	/// </summary>
	HomeWindowInnerPrefabsModel QuestPrefabs = null;
	
	/// <summary>
	/// The prefabs model name. New_Team生成用プレハブの名前
	/// </summary>
	public string TeamPrefabsModelName = "";
	
	/// <summary>
	/// The team prefabs. New_Team生成用プレハブのモデル
	/// </summary>
	HomeWindowInnerPrefabsModel TeamPrefabs = null;
	
	/// <summary>
	/// The prefabs model name. New_Gatya生成用プレハブの名前
	/// </summary>
	public string GatyaPrefabsModelName = "";
	
	/// <summary>
	/// The gatya prefabs. New_Gatya生成用プレハブのモデル
	/// </summary>
	HomeWindowInnerPrefabsModel GatyaPrefabs;
	
	/// <summary>
	/// The prefabs model name. New_Shop生成用プレハブの名前
	/// </summary>
	public string ShopPrefabsModelName = "";
	
	/// <summary>
	/// The shop prefabs. New_Shop生成用プレハブのモデル
	/// </summary>
	HomeWindowInnerPrefabsModel ShopPrefabs = null;
	
	/// <summary>
	/// The prefabs model name. New_Other生成用プレハブの名前
	/// </summary>
	public string OtherPrefabsModelName = "";
	
	
	/// <summary>
	/// The other prefabs. New_Other生成用プレハブのモデル
	/// </summary>
	HomeWindowInnerPrefabsModel OtherPrefabs = null;
	
	
	/// <summary>
	/// The prefabs model name. New_ExtraView生成用プレハブの名前
	/// </summary>
	public string ExtraViewPrefabsModelName = "";
	
	/// <summary>
	/// The extra view prefabs. New_ExtraView生成用プレハブのモデル
	/// </summary>
	HomeWindowInnerPrefabsModel ExtraViewPrefabs = null;
	
	/// <summary>
	/// The prefabs model name. New_ExtraScreen生成用プレハブの名前
	/// </summary>
	public string ExtraScreenPrefabsModelName = "";
	
	/// <summary>
	/// The extra screen prefabs. New_ExtraScreen生成用プレハブのモデル
	/// </summary>
	HomeWindowInnerPrefabsModel ExtraScreenPrefabs = null;
	
	#region New_Dict
	
	/// <summary>
	/// The new_ home dictionary.
	/// </summary>
	Dictionary<int,HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> HomeDict = null;
	
	/// <summary>
	/// The new_ quest dictionary.
	/// </summary>
	Dictionary<int,HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> QuestDict = null;
		
	/// <summary>
	/// The new_ team dictionary.
	/// </summary>
	Dictionary<int,HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> TeamDict = null;
	
	/// <summary>
	/// The new_ gatya dictionary.
	/// </summary>
	Dictionary<int,HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> GatyaDict = null;
	
	/// <summary>
	/// The new_ shop dictionary.
	/// </summary>
	Dictionary<int,HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> ShopDict = null;

	/// <summary>
	/// The new_ other dictionary.
	/// </summary>
	Dictionary<int,HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> OtherDict = null;

	/// <summary>
	/// The new_ extra view dictionary.
	/// </summary>
	Dictionary<int,HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> ExtraViewDict = null;

	/// <summary>
	/// The new_ extra screen dictionary.
	/// </summary>
	Dictionary<int,HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> ExtraScreenDict = null;
	#endregion
	
	/// <summary>
	/// The created inner screen objects per prefab type.
	/// </summary>
	Dictionary<int, List<GameObject>> HomeInnerScreenObjectDict = null;
	
	/// <summary>
	/// The currently loaded prefab types.
	/// </summary>
	List<HomeScreenPrefabType> NowLoadType = null;
		
	#endregion
	
	
	
	#region Parts

	/// <summary>
	/// Resource name under the FirstScreen folder that CreateModel instantiates for ModelType.Home.
	/// </summary>
	public string HomeUIScreenName;
	
	/// <summary>
	/// Prefix for the parts model path, joined to HomePartsPrefabsModelName with no separator.
	/// </summary>
	public string RecourcesFolderName_PartsObject = "";
	
	/// <summary>
	/// Set by a Parts load and cleared by PrefabDestroy(Parts); CreatePartsObjectModel indexes into
	/// it, so a Parts load must have finished first.
	/// </summary>
	HomePartsPfefabsModel HomePartsPrefabs = null;
	
	public string HomePartsPrefabsModelName = "";
	#endregion
	
	#region Gameworld
	/// <summary>
	/// The home world graphic folder name.
	/// </summary>
	public string HomeWorldGraphicFolderName = "";
	
	/// <summary>
	/// The home world graphic prefab name.
	/// </summary>
	public string HomeWorldGraphicPrefabName = "";
	
	/// <summary>
	/// The chapter graphic.チャプターグラフィックの生成モデル
	/// </summary>
	private ChapterGraphicModel ChapterGraphic = null;
	
	/// <summary>
	///  Chapter_Graphic_Type
	/// </summary>
	public enum ChapterGraphicType
	{
		/// <summary>
		/// Each value selects one sprite-name field of the loaded ChapterGraphicModel in
		/// CreateChapterGraphic.
		/// </summary>
		ChapterMap,
		MiniMap1,
		MiniMap2,
		MiniMap3,
		WorldMap,
	}
	
	#endregion
	
	#region New_Enum
	
	/// <summary>
	/// Screen category used by PrefabLoad and CreateInnerScreen; ChangeHomeScreenType maps it onto
	/// HomeScreenPrefabType for bookkeeping.
	/// </summary>
	public enum HomeScreenType
	{
		none,
		Home,
		Quest,
		Team,
		Gatya,
		Shop,
		Other,
		ExtraView,
		ExtraScreen,
		// No screen shown (GetScreenType answers none), and a button that runs its command without a
		// transition (its DownType is none).
		NULL = none,
		NotMove = none,
	}

	/// <summary>
	/// IDs of HomeCommand72-94 (HomeCommandNN has ID NN-1).
	/// </summary>
	public enum HomeCommandID
	{
		/// <summary>
		/// Later members count up by one from 71, so RankingGetList is 72, ReturnQuest 73 and Trial
		/// 93; inserting or moving a member shifts every ID after it.
		/// </summary>
		RankingReturnCheck = 71,
		RankingGetList,
		ReturnQuest,
		RankingReload,
		MailList,
		MailGetItems,
		MailDelete,
		MailOpen,
		MonsterJoinSelectPassive,
		MonsterJoinPassiveSelected,
		PassiveSkillInfo,
		MonsterJoinUnitChange,
		SkillSlotChange,
		SkillSlotClose,
		NameChange,
		ClearResult02,
		DirectWeb,
		ToGacyaView,
		ReadyItemBuy,
		GameSetting,
		RankingHistoryDetail,
		LanguageSelect,
		Trial,
	}

	/// <summary>
	/// State IDs of screens opened by name (the type is given beside each use).
	/// </summary>
	public enum HomeDispID
	{
		Event0107 = 0,		// Gatya
		Shop3 = 3,			// Shop: birth date input
		Shop4 = 3,			// ExtraView: product list
		Quest0105 = 5,		// Quest: event world
		Quest0106 = 6,		// Quest: event area
		RankingList4 = 30,	// ExtraView
		Mail4 = 34,			// ExtraView
	}

	public enum HomeQuestID
	{
		Ready = 0,
	}

	/// <summary>
	/// Command IDs of the forced jumps from the home menu (HomeCommand64 and HomeCommand73).
	/// </summary>
	public enum HomeCommandType
	{
		CommandHomeMenu_EventQuestForceJump = 63,
		CommandHomeMenu_EventRankingForceJump = 72,
	}

	/// <summary>
	/// Command IDs of the friend and helper panels.
	/// </summary>
	public enum KeriCommand
	{
		FriendReFlash = 34,
		HoldView = 41,
		FriendApplyOk = 42,
		UserDetailsWindow = 44,
	}

	public enum TeamStateViewType
	{
		TeamHome = 1,
		TeamExchenge = 4,
		MonsterDetailsView = 5,
	}

	public enum ExtraviewStateViewType
	{
		RodView = 5,
		Ranking = 30,
		TsuuhanResultView = 32,
	}

	public enum ExtraScreenStateViewType
	{
		SaleSelectMonsterListView = 2,
	}

	public enum OtherStateViewType
	{
		FriendSetHelperMonsterListView = 10,
	}

	public enum HomeState
	{
		none,
	}

	/// <summary>
	/// Command ID of the move to the stone shop (HomeCommand90): 0 closes the popup, 1 goes to the
	/// shop screen first.
	/// </summary>
	public enum HomeScreenEvent
	{
		MapMove = 89,
	}

	/// <summary>
	/// ExtraView state IDs.
	/// </summary>
	public enum ExtraView
	{
		FishingFinish = 6,
		UnitMax = 28,
	}
	
	/// <summary>
	/// CreateModel has a case only for Home.
	/// </summary>
	public enum ModelType
	{
		Home,
	}


	/// <summary>
	/// Sets the type of the block mojule.HOMEブロック状態でのプレハブ判定用
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	private HomeScreenPrefabType ChangeHomeScreenType(HomeScreenType type)
	{
		// Maps each screen type to the prefab type of the same name; the result keys
		// HomeInnerScreenObjectDict in CreateInnerScreen.
		switch(type)
		{
		case HomeScreenType.Home:
			return HomeScreenPrefabType.Home;
			
		case HomeScreenType.Quest:
			return HomeScreenPrefabType.Quest;
			
		case HomeScreenType.Team:
			return HomeScreenPrefabType.Team;
			
		case HomeScreenType.Gatya:
			return HomeScreenPrefabType.Gatya;
			
		case HomeScreenType.Shop:
			return HomeScreenPrefabType.Shop;
			
		case HomeScreenType.Other:
			return HomeScreenPrefabType.Other;
			
		case HomeScreenType.ExtraView:
			return HomeScreenPrefabType.ExtraView;
			
		case HomeScreenType.ExtraScreen:
			return HomeScreenPrefabType.ExtraScreen;

		// none and its aliases NULL and NotMove end up here and count as Home.
		default:
			return HomeScreenPrefabType.Home;
		}
		
	}

	/// <summary>
	/// The integer value of each member indexes prefabPaths in the per-type load coroutine (Home 0
	/// up to Parts 8) and keys HomeInnerScreenObjectDict, so the order here must stay in step with
	/// that path array.
	/// </summary>
	public enum HomeScreenPrefabType
	{
		Home,
		Quest,
		Team, 
		Gatya,
		Shop,
		Other,
		ExtraView,
		ExtraScreen,
		Parts
	}
	
	#endregion

	#region New_Method
	public void OnDestroy()
	{
	}
	/// <summary>
	/// Empties every state dictionary (the dictionaries stay allocated), runs PrefabDestroy on each
	/// category in NowLoadType and empties that list. The next PrefabLoad(type, Finish) therefore
	/// treats every needed category as new. NowLoadType has to exist, which means PrefabLoad(type,
	/// Finish) has run at least once.
	/// </summary>
	public void FactoryClear(Handler Finish)
	{ 
		if(QuestDict != null) QuestDict.Clear();
		if(TeamDict != null) TeamDict.Clear();
		if(GatyaDict != null) GatyaDict.Clear();
		if(ShopDict != null) ShopDict.Clear();
		if(OtherDict != null) OtherDict.Clear();
		if(ExtraViewDict != null) ExtraViewDict.Clear();
		if(ExtraScreenDict != null) ExtraScreenDict.Clear();
		if(HomeDict != null) HomeDict.Clear();
		
		// PrefabDestroy does all its work and calls its callback before returning, so an empty
		// callback is enough and no frame needs to pass between categories.
		for(int i = 0 ; i < NowLoadType.Count ; i++)
		{
			PrefabDestroy(NowLoadType[i],
			                (()=>
						     {
					
							 }
							));
		}
		NowLoadType.Clear();
		Finish();
	}
	
	/// <summary>
	/// Prefabs the load.
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void PrefabLoad(HomeScreenType type, Handler Finish)
	{
		if(NowLoadType == null) NowLoadType = new List<HomeScreenPrefabType>();
		if(HomeInnerScreenObjectDict == null) HomeInnerScreenObjectDict = new Dictionary<int, List<GameObject>>();
		
		List<HomeScreenPrefabType> SetType = new List<HomeScreenPrefabType>();
		// Every listed screen needs its own category plus Parts and ExtraView; ExtraScreen needs
		// Parts, ExtraView and ExtraScreen. ExtraView and none have no case, so SetType stays
		// empty and every loaded category is unloaded with nothing loaded in its place.
		switch(type)
		{
		case HomeScreenType.Home:
			SetType.Add(HomeScreenPrefabType.Home);
			SetType.Add(HomeScreenPrefabType.Parts);
			SetType.Add(HomeScreenPrefabType.ExtraView);
			break;
			
		case HomeScreenType.Team:
			SetType.Add(HomeScreenPrefabType.Team);
			SetType.Add(HomeScreenPrefabType.Parts);
			SetType.Add(HomeScreenPrefabType.ExtraView);
			break;
			
		case HomeScreenType.Quest:
			SetType.Add(HomeScreenPrefabType.Quest);
			SetType.Add(HomeScreenPrefabType.Parts);
			SetType.Add(HomeScreenPrefabType.ExtraView);
			break;
			
		case HomeScreenType.Gatya:
			SetType.Add(HomeScreenPrefabType.Gatya);
			SetType.Add(HomeScreenPrefabType.Parts);
			SetType.Add(HomeScreenPrefabType.ExtraView);
			break;
			
		case HomeScreenType.Other:
			SetType.Add(HomeScreenPrefabType.Other);
			SetType.Add(HomeScreenPrefabType.Parts);
			SetType.Add(HomeScreenPrefabType.ExtraView);
			break;
			
		case HomeScreenType.Shop:
			SetType.Add(HomeScreenPrefabType.Shop);
			SetType.Add(HomeScreenPrefabType.Parts);
			SetType.Add(HomeScreenPrefabType.ExtraView);
			break;
			
		case HomeScreenType.ExtraScreen:
			SetType.Add(HomeScreenPrefabType.Parts);
			SetType.Add(HomeScreenPrefabType.ExtraView);
			SetType.Add(HomeScreenPrefabType.ExtraScreen);
			break;
		}
		
		// Categories loaded now but not wanted. For example, moving from Home to Quest gives
		// NowLoadType {Home, Parts, ExtraView} and SetType {Quest, Parts, ExtraView}, so
		// DestroyPrefab is {Home} and LoadPrefab below is {Quest}; Parts and ExtraView stay
		// loaded.
		List<HomeScreenPrefabType> DestroyPrefab = new List<HomeScreenPrefabType>();
		for(int x = 0 ; x < NowLoadType.Count ; x++)
		{
			if(!SetType.Contains(NowLoadType[x])) DestroyPrefab.Add(NowLoadType[x]);
		}
		
		List<HomeScreenPrefabType> LoadPrefab = new List<HomeScreenPrefabType>();
		for(int x = 0 ; x < SetType.Count ; x++)
		{
			if(!NowLoadType.Contains(SetType[x])) LoadPrefab.Add(SetType[x]);
		}
		
		// NowLoadType takes the target set right away, before the coroutine has destroyed or
		// loaded anything, so a second call made during loading diffs against this new set, not
		// against what is actually loaded.
		NowLoadType.Clear();
		NowLoadType = new List<HomeScreenPrefabType>(SetType);
		// Finish is called only at the end of the coroutine, after every unload, every load and
		// the rebuild by Initialize.
		this.StartCoroutine(PrefabLoadCoroutine(DestroyPrefab.ToArray(),
		                    LoadPrefab.ToArray(),
		                    Finish));
	}
	

	private IEnumerator PrefabLoadCoroutine(HomeScreenPrefabType[] DeletePrefab, 
		                                    HomeScreenPrefabType[] LoadPrefab,
		                                    Handler Finish)
	{
		// The state dictionaries are emptied first so no lookup in CreateInnerScreen sees entries
		// of a category that is about to be unloaded; Initialize refills them at the end.
		if(QuestDict != null) QuestDict.Clear();
		if(TeamDict != null) TeamDict.Clear();
		if(GatyaDict != null) GatyaDict.Clear();
		if(ShopDict != null) ShopDict.Clear();
		if(OtherDict != null) OtherDict.Clear();
		if(ExtraViewDict != null) ExtraViewDict.Clear();
		if(ExtraScreenDict != null) ExtraScreenDict.Clear();
		if(HomeDict != null) HomeDict.Clear();
		
		for(int i = 0 ; i < DeletePrefab.Length ; i++)
		{
			bool loop = true;
			
			// Unloads run before loads, one after another; PrefabDestroy calls back before
			// returning, so loop is already false when checked and this wait costs no frame.
			PrefabDestroy(DeletePrefab[i],
			                (()=>
						     {
						        loop = false;
							 }
							));
			
			while(loop)yield return 0;
		}
		
		for(int i = 0 ; i < LoadPrefab.Length ; i++)
		{
			bool loop = true;
			
			// With a HomeScreenPrefabType argument this calls the private per-category overload,
			// which starts its own coroutine; the loop then waits a frame at a time until that
			// load calls back.
			PrefabLoad(LoadPrefab[i],
			                (()=>
						     {
						        loop = false;
							 }
							));
			while(loop)yield return 0;
		}
		
		// Initialize rebuilds all eight dictionaries from whatever models are held now; a category
		// that is not loaded gets an empty dictionary.
		Initialize();
		Finish();
		
	}
	
	private void PrefabLoad(HomeScreenPrefabType type,
		                   Handler Finish)
	{
		this.StartCoroutine(PrefabLoadCoroutine(type, Finish));
	}
	
	private IEnumerator PrefabLoadCoroutine(HomeScreenPrefabType type,
		                                    Handler Finish)
	{
		// All nine paths are built on every call and one is picked by the enum's integer value,
		// e.g. Quest (1) picks the Quest model path and Parts (8) the parts path.
		string[] prefabPaths = new string[]{RecourcesFolderName_WindowInner+HomePrefabsModelName,
			RecourcesFolderName_WindowInner+QuestPrefabsModelName,
			RecourcesFolderName_WindowInner+TeamPrefabsModelName,
			RecourcesFolderName_WindowInner+GatyaPrefabsModelName,
			RecourcesFolderName_WindowInner+ShopPrefabsModelName,
			RecourcesFolderName_WindowInner+OtherPrefabsModelName,
			RecourcesFolderName_WindowInner+ExtraViewPrefabsModelName,
			RecourcesFolderName_WindowInner+ExtraScreenPrefabsModelName,
			RecourcesFolderName_PartsObject +HomePartsPrefabsModelName};
		
		GameObject obj = null;
		ResourcesLoadManager Manager = AbstractManager<ResourcesLoadManager>.GetInstance();
		bool loop = true;
		
		// The callback's object is kept in obj; the coroutine resumes once per frame until loop is
		// cleared.
		Manager.ResourceLoad(prefabPaths[(int)type],
			                 (a)=>
							 {
							 	obj = a;
								loop = false;
							 }
							);
		
		while(loop)yield return 0;
		
		HomeWindowInnerPrefabsModel Model = null;
		HomePartsPfefabsModel pModel = null;
		// The parts prefab carries a HomePartsPfefabsModel, every other category a
		// HomeWindowInnerPrefabsModel; the one not fetched stays null.
		if(type != HomeScreenPrefabType.Parts)
		{
			Model = obj.GetComponent<HomeWindowInnerPrefabsModel>();
		}
		else
		{
			pModel = obj.GetComponent<HomePartsPfefabsModel>();
		}
		
		// Each case replaces the cached model of one category, dropping any earlier reference.
		switch(type)
		{
			
		case HomeScreenPrefabType.Team:
			TeamPrefabs = Model;
			break;
		case HomeScreenPrefabType.Quest:
			QuestPrefabs = Model;
			break;
		case HomeScreenPrefabType.Gatya:
			GatyaPrefabs = Model;
			break;
		case HomeScreenPrefabType.Shop:
			ShopPrefabs = Model;
			break;
		case HomeScreenPrefabType.Other:
			OtherPrefabs = Model;
			break;
		case HomeScreenPrefabType.ExtraView:
			ExtraViewPrefabs = Model;
			break;
		case HomeScreenPrefabType.ExtraScreen:
			ExtraScreenPrefabs = Model;
			break;
		case HomeScreenPrefabType.Home:
			HomePrefabs = Model;
			break;
		case HomeScreenPrefabType.Parts:
			HomePartsPrefabs = pModel;
			break;
			
		}
		Finish();
	}

	/// <summary>
	/// Prefabs the destroy.
	/// </summary>
	private void PrefabDestroy(HomeScreenPrefabType type,
		                       Handler Finish)
	{
		// Every MoveScreen clone that CreateInnerScreen recorded for this category is destroyed,
		// then the list is emptied but kept under its key. GameObject.Destroy takes effect at the
		// end of the frame, not at once.
		if(HomeInnerScreenObjectDict.ContainsKey((int)type))
		{
			GameObject[] objs = HomeInnerScreenObjectDict[(int)type].ToArray();
			for(int i = 0 ; i < objs.Length ; i++)
			{
				GameObject.Destroy(objs[i]);
			}
			
			HomeInnerScreenObjectDict[(int)type].Clear();
		}
		
		// Only the reference to the cached model is dropped; the dictionaries built from it are
		// cleared elsewhere, by FactoryClear or the load coroutine.
		switch(type)
		{
		case HomeScreenPrefabType.Team:
			if(TeamPrefabs != null)
			{
				TeamPrefabs = null;
			}
			break;
			
		case HomeScreenPrefabType.Quest:
			if(QuestPrefabs != null)
			{
				QuestPrefabs = null;
			}
			break;

		case HomeScreenPrefabType.Gatya:
			if(GatyaPrefabs != null)
			{
				GatyaPrefabs = null;
			}
			break;
			
		case HomeScreenPrefabType.Shop:
			if(ShopPrefabs != null)
			{
				ShopPrefabs = null;
			}
			break;
		case HomeScreenPrefabType.Other:
			if(OtherPrefabs != null)
			{
				OtherPrefabs = null;
			}
			break;
			
		case HomeScreenPrefabType.ExtraView:
			if(ExtraViewPrefabs != null)
			{
				ExtraViewPrefabs = null;
			}
			break;
			
		case HomeScreenPrefabType.ExtraScreen:
			if(ExtraScreenPrefabs != null)
			{
				ExtraScreenPrefabs = null;
			}
			break;
		case HomeScreenPrefabType.Home:
			if(HomePrefabs != null)
			{
				HomePrefabs = null;
			}
			break;
		case HomeScreenPrefabType.Parts:
			if(HomePartsPrefabs != null)
			{
				HomePartsPrefabs = null;
			}
			break;
		}
		// Asks Unity to free assets nothing references any more, once per destroyed category; the
		// returned AsyncOperation is not awaited, so Finish runs before that unload completes.
		Resources.UnloadUnusedAssets();
		
		Finish();
	}
	
	/// <summary>
	/// Prefabs the load.
	/// </summary>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void PrefabLoad(Handler Finish)
	{
		// Loads every category and the parts set in one pass, whatever NowLoadType holds, and
		// leaves NowLoadType unchanged; a later PrefabLoad(type, Finish) therefore still diffs
		// against its older list.
		this.StartCoroutine(PrefabLoadCoroutine(Finish));
	}
	
	private IEnumerator PrefabLoadCoroutine(Handler Finish)
	{
		
		// The order here (Quest first, Home last) differs from HomeScreenPrefabType and must match
		// the Models indices read below and the array order in Initialize.
		string[] prefabPaths = new string[]{RecourcesFolderName_WindowInner+QuestPrefabsModelName,
			                                RecourcesFolderName_WindowInner+TeamPrefabsModelName,
			                                RecourcesFolderName_WindowInner+GatyaPrefabsModelName,
			                                RecourcesFolderName_WindowInner+ShopPrefabsModelName,
			                                RecourcesFolderName_WindowInner+OtherPrefabsModelName,
			                                RecourcesFolderName_WindowInner+ExtraViewPrefabsModelName,
			                                RecourcesFolderName_WindowInner+ExtraScreenPrefabsModelName,
			                                RecourcesFolderName_WindowInner+HomePrefabsModelName
		                                   };
		
		List<HomeWindowInnerPrefabsModel> Models = new List<HomeWindowInnerPrefabsModel>();
		{
			int i = 0;
			bool loop;
			ResourcesLoadManager manager = AbstractManager<ResourcesLoadManager>.GetInstance();
			// Loads run one at a time: the next starts only after the previous callback has added
			// its model, so Models[i] always belongs to prefabPaths[i].
			while(i < prefabPaths.Length)
			{
				loop = true;
				
				manager.ResourceLoad(prefabPaths[i],
				 (a)=>
				 {
				 	// If the loaded object has no HomeWindowInnerPrefabsModel the entry is null,
				 	// and Initialize then gives that category an empty dictionary.
				 	Models.Add(a.GetComponent<HomeWindowInnerPrefabsModel>());
					loop = false;
				 }
				);
				
				while(loop)yield return 0;
				i++;
			}
		}
		QuestPrefabs = Models[0];
		TeamPrefabs = Models[1];
		GatyaPrefabs = Models[2];
		ShopPrefabs = Models[3];
		OtherPrefabs = Models[4];
		ExtraViewPrefabs = Models[5];
		ExtraScreenPrefabs = Models[6];
		HomePrefabs = Models[7];
		
		
		{
			bool loop;
			ResourcesLoadManager manager = AbstractManager<ResourcesLoadManager>.GetInstance();
			
			loop = true;
			
			// The parts model is loaded after all eight window-inner models, from its own folder.
			manager.ResourceLoad(RecourcesFolderName_PartsObject +HomePartsPrefabsModelName,
				                 (a)=>
								 {
									HomePartsPrefabs = a.GetComponent<HomePartsPfefabsModel>();
									loop = false;
								 }
								);
			while(loop)yield return 0;
			
		}
		
		// Dictionaries are rebuilt only once every model, parts included, is in place.
		Initialize();
		Finish();
		
	}
	
	private void Initialize()
	{
		// The array order Quest, Team, Gatya, Shop, Other, ExtraView, ExtraScreen, Home is what
		// the x == 0 to 7 chain below relies on to put each set into the right field.
		HomeWindowInnerPrefabsModel[] Models = new HomeWindowInnerPrefabsModel[]{QuestPrefabs,
			                                                                      TeamPrefabs,
			                                                                      GatyaPrefabs,
			                                                                      ShopPrefabs,
			                                                                      OtherPrefabs,
			                                                                      ExtraViewPrefabs,
			                                                                      ExtraScreenPrefabs,
			                                                                      HomePrefabs};
		for(int x = 0 ; x < Models.Length ; x++)
		{
			// A fresh dictionary per category replaces the old one instead of refilling it, so a
			// missing model yields an empty dictionary rather than null.
			Dictionary<int, HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> set 
			= new Dictionary<int, HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus>();
			if(Models[x] != null)
			{
				for(int y = 0  ; y < Models[x].Prefabs.Length ; y++)
				{
					// Entries are keyed by their StateID; Dictionary.Add throws ArgumentException
					// if two entries in one model share a StateID, which would stop the rebuild
					// partway.
					set.Add(Models[x].Prefabs[y].StateID,
					        Models[x].Prefabs[y]);
				}
			}
			
			if(x == 0)QuestDict = set;
			else if(x == 1)TeamDict = set;
			else if(x == 2)GatyaDict = set;
			else if(x == 3)ShopDict = set;
			else if(x == 4)OtherDict = set;
			else if(x == 5)ExtraViewDict = set;
			else if(x == 6)ExtraScreenDict = set;
			else if(x == 7)HomeDict = set;
			
		}
	}
	
	public void Awake()
	{

	}
	
	/// <summary>
	///Createeses the model.
	/// </summary>
	/// <param name='type'>
	/// Type.
	///</param>
	///<param name='Finish'>
	/// Finish.
	/// </param>
	public void CreateModel(ModelType type, HandlerObject Finish)
	{
		GameObject obj = null;
		switch(type)
		{
		case ModelType.Home:
			// Resources.Load runs synchronously, so the instance is passed to Finish within this
			// call.
			obj = GameObject.Instantiate(Resources.Load("FirstScreen/"+HomeUIScreenName)) as GameObject;
			break;
		}
		Finish(obj);
	}

	
	/// <summary>
	/// Createeses the inner screen.
	/// </summary>
	/// <param name='type'>
	/// Type.
	///</param>
	///<param name='num'>
	/// Number.
	/// </param>
	///<param name='Finish'>
	/// Finish.
	/// </param>
	public void CreateInnerScreen(HomeScreenType type, int num, HandlerObject Finish1, HandlerObject Finish2)
	{
		GameObject obj = null;

		// Picks the state dictionary of the requested category; none and its aliases leave it
		// null, so both callbacks then receive null.
		Dictionary<int, HomeWindowInnerPrefabsModel.HomeInnnerScreenStatus> targetDict = null;
		switch(type)
		{
		case HomeScreenType.Home:
			targetDict = HomeDict;
			break;
		case HomeScreenType.Quest:
			targetDict = QuestDict;
			break;
		case HomeScreenType.Team:
			targetDict = TeamDict;
			break;
		case HomeScreenType.Gatya:
			targetDict = GatyaDict;
			break;
		case HomeScreenType.Shop:
			targetDict = ShopDict;
			break;
		case HomeScreenType.Other:
			targetDict = OtherDict;
			break;
		case HomeScreenType.ExtraView:
			targetDict = ExtraViewDict;
			break;
		case HomeScreenType.ExtraScreen:
			targetDict = ExtraScreenDict;
			break;
		}
		
		// Runs for every call, before the lookup, whether or not num is found.
		AbstractManager<UnitViewManager>.GetInstance().SetInitSkillTabTypeGroup(type);
		// For example, CreateInnerScreen(Quest, 5, ...) clones the BaseScreen of the Quest entry
		// whose StateID is 5; with no such entry Finish1 gets null.
		if(targetDict != null && targetDict.ContainsKey(num))
		{
			// The BaseScreen clone goes only to Finish1 and is not recorded, so PrefabDestroy
			// never removes it; the caller owns it.
			obj = GameObject.Instantiate(targetDict[num].BaseScreen) as GameObject;
		}
		
		Finish1(obj);
		
		// Finish1 has run before the MoveScreen clone exists. obj is reset here: it becomes the
		// MoveScreen clone, or null when the entry has none, so the BaseScreen clone is never
		// tracked or handed to Finish2.
		if(targetDict != null && targetDict.ContainsKey(num))
		{
			if(targetDict[num].MoveScreen != null)
			{
				obj = GameObject.Instantiate(targetDict[num].MoveScreen) as GameObject;
			}
			else obj = null;
		}
		
		// Only MoveScreen clones are recorded, under the category's HomeScreenPrefabType value,
		// e.g. Quest under key 1, so unloading that category destroys them.
		if(obj != null)
		{
			if(HomeInnerScreenObjectDict == null) HomeInnerScreenObjectDict = new Dictionary<int, List<GameObject>>();
			HomeScreenPrefabType HomeLoadType = ChangeHomeScreenType(type);
			if(!HomeInnerScreenObjectDict.ContainsKey((int)HomeLoadType))
			{
				HomeInnerScreenObjectDict.Add((int)HomeLoadType, new List<GameObject>());
			}
			HomeInnerScreenObjectDict[(int)HomeLoadType].Add(obj);
		}
		Finish2(obj);
	}
	
	/// <summary>
	/// Createeses the parts oobject model.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void CreatePartsObjectModel(HomePartsPfefabsModel.PartsName name, HandlerObject Finish)
	{
		GameObject obj = null;
		// The enum's integer value indexes PartsObject; HomePartsPrefabs is null until a Parts
		// load has finished.
		obj = GameObject.Instantiate(HomePartsPrefabs.PartsObject[(int)name]) as GameObject;
		Finish(obj);
	}

	/// <summary>
	/// Loads the world graphic.
	/// </summary>
	/// <param name='ChapterID'>
	/// Chapter I.
	/// </param>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void LoadWorldGraphic(int ChapterID, Handler Finish)
	{
		// ChapterID is padded to at least two digits, so chapter 3 gives a name ending in _03 and
		// chapter 123 one ending in _123; folder and prefab names are joined with no separator
		// besides that underscore.
		string name = HomeWorldGraphicFolderName + HomeWorldGraphicPrefabName + "_"+ string.Format("{0:00}",ChapterID);
		this.StartCoroutine(LoadChapterGraphicCoroutine(name, Finish));
	}
	
	private IEnumerator LoadChapterGraphicCoroutine(string name, Handler Finish)
	{
		bool loop = true;
		// Resources.Load is synchronous and the method never yields, since loop is false by the
		// time it is tested; the whole coroutine therefore runs inside StartCoroutine and Finish
		// is called before LoadWorldGraphic returns.
		GameObject obj = Resources.Load(name) as GameObject;
		// Replaces any previously loaded chapter model; CreateChapterGraphic reads whichever was
		// loaded last.
		ChapterGraphic = obj.GetComponent<ChapterGraphicModel>();
		loop = false;
		
		while(loop) yield return 0;
		Finish();
	}
	

	public GameObject CreateChapterGraphic(ChapterGraphicType type)
	{
		// A new GameObject with a tk2dSprite is created on every call; while no chapter model is
		// loaded it is returned without a sprite set.
		GameObject Object_ = new GameObject();
		tk2dSprite sprite_ = Object_.AddComponent<tk2dSprite>();
		
		string SpriteName = string.Empty;
		
		if(ChapterGraphic != null)
		{
			switch(type)
			{
			case ChapterGraphicType.ChapterMap:
				SpriteName = ChapterGraphic.ChapterMapSpriteName;
				break;
			case ChapterGraphicType.MiniMap1:
				SpriteName = ChapterGraphic.MiniMap1SpriteName;
				break;
			case ChapterGraphicType.MiniMap2:
				SpriteName = ChapterGraphic.MiniMap2SpriteName;
				break;
			case ChapterGraphicType.MiniMap3:
				SpriteName = ChapterGraphic.MiniMap3SpriteName;
				break;
			case ChapterGraphicType.WorldMap:
				SpriteName = ChapterGraphic.WorldMapSpriteName;
				break;
			}
		}
		
		if(ChapterGraphic != null)
		{
			sprite_.SetSprite(ChapterGraphic.Collection, SpriteName);
		}
		return Object_;
	}
	#endregion
}
