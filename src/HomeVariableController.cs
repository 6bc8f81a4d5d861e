/*
 * Holds per-slot view state and anchor bookkeeping for scrolling home-screen lists, plus two list
 * controllers built on HomeVariableControllerBase. Each controller's SetCreateObjects starts a
 * coroutine that stores the data and sizes the view. On first use it also creates anchors and
 * builds one prefab instance per anchor, waiting on factory callbacks, and records each one in
 * ViewObject as a VariableObjectStatus. It then adds buttons and runs ActiveUpdate. ActiveUpdate
 * walks the anchor entries, maps each active one to a ViewObject index through its AnchorID (-1
 * meaning none), and redraws that object from the data entry at the anchor's own position.
 * AnchorInfo's flags record that an anchor's object changed (ChengeAnchorFlg) and that its view
 * needs redrawing (ChengeViewReflash); the AnchorChenge overloads consume the first and raise the
 * second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// References for one created view object: the root to destroy on release, typed panel models for
/// whichever screen built it, button transition models and thumbnail targets. In this file the
/// difficulty controller fills DifficultyPanelInfo, and the event-area controller fills
/// WorldStagePanelInfo, MonsterFrameModel and ThumbObject.
/// </summary>
public class VariableObjectStatus
{
	//解放時にDestroyするオブジェクト
	public GameObject VariableObject;
	public List<GameObject> AtherObjects;

	public HomeUnitBoxPartsModel UnitBoxParts;
	public HomeWorldStagePanelInfoModel WorldStagePanelInfo;
	public HomeStageQuestPanelInfoModel StageQuestPanelInfo;
	public HomeDifficultyPanelModel DifficultyPanelInfo;
	public HomeRodPanelBase RodPanelBaseInfo;
	public HomeRodPanelSub RodPanelSubInfo;
	public RodFrameModel RodFrameInfo;
	public RodFrameModel[] RodFrameInfos;
	public HomeHelperPanel2InfoModel HelperPanelInfo;
	public FriendListPartsModel FriendPanelInfo;
	public HomeNewsModel NewsNormalPanelInfo;
	public HomeNewsModel NewsBannerPanelsInfo;
	public HomeVariableShopModel ShopModel;
	public GatyaDetailVariableModel GatyaDetailPanel;
	public RankingInfoPanelModel RankingPanel;
	public RankingRewardPanelModel RankRewardPanel;
	public HomeItemsBaseModel ItemsModel;
	public HomeMailPlateModel MailPlateModel;
	public HomePassiveDescriptionRootModel PassiveDescModel;
	public PeriodRankingPanel PeriodRankingPanel;
	public HomeStonePlateModel StonePlateModel;
	public PlayerUnitAttackFrameModel MonsterFrameModel;
	public ItemFrameModel ItemFrameModel;
	public ItemFrameModel[] ItemFrameModels;
	public PlayerUnitAttackFrameModel[] MonsterFrameModels;

	/// <summary>
	/// TransModel starts empty so controllers can Add without a null check. SetThumbID -1 means no
	/// anchor has put its thumbnail here yet, which CreateObjectThumbnail tests before notifying a
	/// previous anchor.
	/// </summary>
	public VariableObjectStatus()
	{
		TransModel = new List<HomeInnerTransitionModel> ();
		SetThumbID = -1;
	}

	/// <summary>
	/// One entry per button on the object. The event-area controller adds up to two (panel and
	/// monster frame), and CreateObjectThumbnail rewrites every entry with the same command.
	/// </summary>
	public List<HomeInnerTransitionModel> TransModel;
	public GameObject ThumbObject;
	public GameObject[] ThumbObjects;
	//どのアンカーに今セットされているか
	public int SetThumbID;
	public tk2dBaseSprite BannerSprite;
	public int[] SetThumbIDs;
}

/// <summary>
/// Display values for one stage panel: name, clear type, three mission texts with clear flags, rank
/// name, wave count and stamina.
/// </summary>
public class SetVariableStageInfo
{
	public bool InfoOn;
	public string Name;
	public QuestManager.WorldClearType ClearType;
	public string MissionText1;
	public string MissionText2;
	public string MissionText3;
	public bool Mission1Clear;
	public bool Mission2Clear;
	public bool Mission3Clear;
	public string RankName;
	public int WaveCount;
	public int Stamina;
}

/// <summary>
/// One layout anchor. It stores its position relative to a root so it follows the root's moves, and
/// records which ViewObject index it shows (AnchorID). It also parks the objects or sprite data
/// loaded for it. SetAnchorID raises ChengeAnchorFlg when the index changes; an AnchorChenge
/// overload then re-parents or re-sprites and clears the flag, raising ChengeViewReflash if it had
/// been set. ViewReflashFinish clears that.
/// </summary>
public class AnchorInfo
{
	private Vector3 anchorPosition;
	private Vector3 rootPosition;
	private List<GameObject> ActiveObjects;
	private List<ThumbnailSpriteInfo> ThumbObject;

	public AnchorInfo(int ID, Vector3 InitPosition, Vector3 RootPosition)
	{
		// Keeps only the offset so GetAnchorPosition tracks later roots. Example: init (5,2,0)
		// with root (1,0,0) gives offset (4,2,0); after Update with (3,0,0) the position is
		// (7,2,0).
		anchorPosition = InitPosition - RootPosition;
		this.rootPosition = RootPosition;
		this.ID = ID;
		ActiveObjects = new List<GameObject> ();
		ThumbObject = new List<ThumbnailSpriteInfo> ();
	}

	public int ID {
		get;
		private set;
	}

	/// <summary>
	/// Starts at 0 by default, not -1, so a first SetAnchorID(0) raises no change flag.
	/// </summary>
	public int AnchorID {
		get;
		private set;
	}


	public bool ChengeAnchorFlg {
		get;
		private set;
	}

	public bool ChengeViewReflash {
		get;
		private set;
	}

	public Vector3 GetAnchorPosition()
	{
		Vector3 pos = anchorPosition + rootPosition;

		return pos;
	}

	/// <summary>
	/// Set only through SetCoroutineData; CreateObjectThumbnail starts a load only while this is
	/// null.
	/// </summary>
	public Coroutine ThumbnailLoadCoroutine {
		get;
		private set;
	}

	/// <summary>
	/// True once any object or sprite data is added and false after ActiveObjectDestroy;
	/// CreateObjectThumbnail uses it to avoid reloading a filled anchor.
	/// </summary>
	public bool SetObject {
		get;
		private set;
	}

	/// <summary>
	/// ルート座標を更新
	/// </summary>
	/// <param name="RootPosition">Root position.</param>
	public void Update(Vector3 RootPosition)
	{
		// Only the root moves; the stored offset is kept, so the anchor shifts by the same amount.
		this.rootPosition = RootPosition;
	}

	public bool GetActive {
		get;
		private set;
	}

	/// <summary>
	/// ActiveObjectを削除
	/// </summary>
	public void ActiveObjectDestroy()
	{
		// Entries may already be destroyed, and Unity's == null is true for them, so they are
		// skipped. Both lists are then emptied; ThumbObject holds only sprite data, so clearing it
		// is enough.
		for (int i = 0; i < ActiveObjects.Count; i++) 
		{
			if (ActiveObjects [i] != null) 
			{
				GameObject.Destroy (ActiveObjects [i]);
			}
		}

		ActiveObjects.Clear ();
		ThumbObject.Clear ();
		SetObject = false;
	}

	public void AddActiveObject(GameObject obj)
	{
		ActiveObjects.Add (obj);
		SetObject = true;
	}

	public void AddThumbCollectionObject(tk2dBaseSprite sprite)
	{
		// Stores the collection and sprite id rather than the sprite, so the image can be
		// reapplied to any other sprite later.
		ThumbnailSpriteInfo info = new ThumbnailSpriteInfo ();
		info.Data = sprite.Collection;
		info.ID = sprite.spriteId;
		ThumbObject.Add (info);
		SetObject = true;
		ChengeViewReflash = true;
	}


	/// <summary>
	/// Deactivating destroys the parked objects and clears SetObject, so a reactivated anchor must
	/// load its content again.
	/// </summary>
	public void SetActive(bool Active)
	{
		GetActive = Active;	

		if(!Active)
			ActiveObjectDestroy();
	}

	/// <summary>
	/// Moves every parked object under Anchor and resets local position and scale to fit the new
	/// parent. The flag steps, shared by most overloads, turn a pending anchor change into a view
	/// refresh request and then clear it.
	/// </summary>
	public void AnchorChenge(GameObject Anchor)
	{
		if(Anchor != null)
		{
			for (int i = 0; i < ActiveObjects.Count; i++) 
			{
				if (ActiveObjects [i] != null) 
				{
					ActiveObjects [i].transform.parent = Anchor.transform;
					ActiveObjects [i].transform.localPosition = Vector3.zero;
					ActiveObjects [i].transform.localScale = Vector3.one;
				}
			}
		}

		if(ChengeAnchorFlg)
			ChengeViewReflash = true;

		ChengeAnchorFlg = false;
	}

	/// <summary>
	/// Applies the first stored thumbnail; with no stored data the sprite is left as is, but the
	/// flags are still processed.
	/// </summary>
	public void AnchorChenge(tk2dBaseSprite Anchor)
	{
		if(Anchor != null)
		{
			if (ThumbObject.Count > 0 && ThumbObject [0] != null)
			{
				Anchor.SetSprite (ThumbObject [0].Data, ThumbObject [0].ID);
			}
		}

		if(ChengeAnchorFlg)
			ChengeViewReflash = true;

		ChengeAnchorFlg = false;
	}

	public void AnchorChenge(int id, tk2dBaseSprite Anchor)
	{
		if(Anchor != null)
		{
			if (ThumbObject.Count > 0 && ThumbObject [id] != null)
			{
				Anchor.SetSprite (ThumbObject [id].Data, ThumbObject [id].ID);
			}
		}

		if(ChengeAnchorFlg)
			ChengeViewReflash = true;

		ChengeAnchorFlg = false;
	}

	/// <summary>
	/// The i-th stored thumbnail goes to the i-th anchor's tk2dSprite; anchors past the stored
	/// count are left unchanged.
	/// </summary>
	public void AnchorChenge(GameObject[] Anchors)
	{
		if(Anchors != null)
		{
			for (int i = 0; i < Anchors.Length; i++) 
			{
				tk2dSprite Anchor = Anchors [i].GetComponent<tk2dSprite> ();

				if (ThumbObject.Count > i && ThumbObject [i] != null)
				{
					Anchor.SetSprite (ThumbObject [i].Data, ThumbObject [i].ID);
				}
			}
		}

		if(ChengeAnchorFlg)
			ChengeViewReflash = true;

		ChengeAnchorFlg = false;

	}


	public void ViewReflashFinish()
	{
		ChengeViewReflash = false;
	}

	/// <summary>
	/// Raises ChengeAnchorFlg so the next refresh treats this anchor as changed.
	/// CreateObjectThumbnail calls it on the anchor that held a thumbnail before.
	/// </summary>
	public void ChengeAnchorFinish()
	{
		ChengeAnchorFlg = true;
	}

	/// <summary>
	/// Category 5 items go to the monster frame's anchor and all others to the item frame's,
	/// showing the matching frame and hiding the other. setCount rises in both branches, so it
	/// equals i. Example: categories [5,2] put object 0 under MonsterFrameModels[0] and object 1
	/// under ItemFrameModels[1]. Items needs at least as many entries as ActiveObjects, and
	/// ChengeViewReflash is not touched here.
	/// </summary>
	public void AnchorChenge(CItemList[] Items, VariableObjectStatus ObjectStatus)
	{
		//オブジェクト一個づつ親を変える
		int setCount = 0;
		for (int i = 0; i < ActiveObjects.Count; i++) 
		{
			GameObject TargetAnchor = null;

			if (Items [i].ItemCategoryTypeMastersId == 5) 
			{
				TargetAnchor = ObjectStatus.MonsterFrameModels [setCount].MonsterAnchor;
				ObjectStatus.MonsterFrameModels [i].gameObject.SetActive (true);
				ObjectStatus.ItemFrameModels [i].gameObject.SetActive (false);

				setCount++;

			} else {

				TargetAnchor = ObjectStatus.ItemFrameModels [setCount].ThumbAnchor;
				ObjectStatus.ItemFrameModels [i].gameObject.SetActive (true);
				ObjectStatus.MonsterFrameModels [i].gameObject.SetActive (false);

				setCount++;
			}


			if (ActiveObjects [i] != null) 
			{
				ActiveObjects [i].transform.parent = TargetAnchor.transform;
				ActiveObjects [i].transform.localPosition = Vector3.zero;
				ActiveObjects [i].transform.localScale = Vector3.one;
			}
		}

		ChengeAnchorFlg = false;
	}

	/// <summary>
	/// Category 5 shows the monster frame, 6 the rod frame and anything else the item frame, so
	/// exactly one frame is active. The first stored thumbnail is then drawn on
	/// ObjectStatus.ThumbObject, which is re-parented to that frame's anchor; this needs stored
	/// data whenever ThumbObject is set.
	/// </summary>
	public void AnchorChenge(int category, VariableObjectStatus ObjectStatus) {
		GameObject TargetAnchor = null;

		if (category == 5)
		{
			TargetAnchor = ObjectStatus.MonsterFrameModel.MonsterAnchor;
			ObjectStatus.MonsterFrameModel.gameObject.SetActive (true);
			ObjectStatus.ItemFrameModel.gameObject.SetActive (false);
			ObjectStatus.RodFrameInfo.gameObject.SetActive (false);

		} else if (category == 6) {

			TargetAnchor = ObjectStatus.RodFrameInfo.ThumbAnchor;
			ObjectStatus.ItemFrameModel.gameObject.SetActive (false);
			ObjectStatus.MonsterFrameModel.gameObject.SetActive (false);
			ObjectStatus.RodFrameInfo.gameObject.SetActive (true);

		} else{
			TargetAnchor = ObjectStatus.ItemFrameModel.ThumbAnchor;
			ObjectStatus.ItemFrameModel.gameObject.SetActive (true);
			ObjectStatus.MonsterFrameModel.gameObject.SetActive (false);
			ObjectStatus.RodFrameInfo.gameObject.SetActive (false);
		}


		if(ObjectStatus.ThumbObject != null)
		{
			tk2dSprite thumb = ObjectStatus.ThumbObject.GetComponent<tk2dSprite> ();		
			thumb.SetSprite (ThumbObject [0].Data, ThumbObject [0].ID);
			ObjectStatus.ThumbObject.transform.parent = TargetAnchor.transform;
			ObjectStatus.ThumbObject.transform.localPosition = Vector3.zero;
			ObjectStatus.ThumbObject.transform.localScale = Vector3.one;
		}

		if(ChengeAnchorFlg)
			ChengeViewReflash = true;

		ChengeAnchorFlg = false;
	}

	public void SetCoroutineData(Coroutine c)
	{
		ThumbnailLoadCoroutine = c;
	}

	public void SetAnchorID(int ID)
	{
		// The flag is raised only on a real change, so repeating the same id leaves it as it was.
		if (AnchorID != ID) {
			ChengeAnchorFlg = true;
		}
		AnchorID = ID;
	}

	/// <summary>
	/// With a collection present, the sprite is redone only when the first stored thumbnail's
	/// collection name differs; with none, it is always redone. A sprite with a collection and no
	/// stored data is left untouched, and its flags are not processed.
	/// </summary>
	public void UpdateSprite(tk2dBaseSprite sprite)
	{
		if (sprite.Collection != null) 
		{
			if (ThumbObject != null && ThumbObject.Count > 0 && sprite.Collection.name != ThumbObject [0].Data.name)
				AnchorChenge (sprite);

		} else {
			AnchorChenge (sprite);
		}
	}

}

/// <summary>
/// A collection and sprite id pair, enough to redraw a thumbnail on any tk2d sprite.
/// </summary>
class ThumbnailSpriteInfo
{
	public int ID;
	public tk2dSpriteCollectionData Data;
}

/// <summary>
/// ホーム汎用オブジェクトコントローラ
/// 難易度選択の機能を実装。
/// </summary>
public class HomeVariableDifficultyController : HomeVariableControllerBase
{
	/// <summary>
	/// Kept from the last SetCreateObjects so the overridden ActiveUpdate can redraw; one text and
	/// one clear type per difficulty, both indexed by anchor position.
	/// </summary>
	string[] Text;
	QuestManager.WorldClearType[] types;

	public HomeVariableDifficultyController (HomeVariableModel m, MonoBehaviour CoroutineObj) : base (m, CoroutineObj)
	{
		SetActiveCheckCamera (AbstractManager<WindowManager>.GetInstance ().GetInnerCamera ());
	}

	/// <summary>
	/// Returns at once; the work runs as a coroutine on the coroutine object, and Finish is invoked
	/// when it completes.
	/// </summary>
	public void SetCreateObjects(string[] Text, QuestManager.WorldClearType[] types, bool GraphicReflesh, Handler Finish)
	{
		CoroutineObject.StartCoroutine (GraphicRefleshCoroutine (Text, types, GraphicReflesh, Finish));
	}


	IEnumerator GraphicRefleshCoroutine(string[] Text, QuestManager.WorldClearType[] types, bool GraphicReflesh, Handler Finish)
	{
		this.Text = Text;
		this.types = types;

		// With GraphicReflesh false, only the data is stored and Finish is called; nothing is
		// redrawn.
		if (GraphicReflesh) {
			SetViewCount (Text.Length);

			if (AnchorList == null) {
				AnchorCreate (Text.Length, model.PlacementRevers, Text.Length);

				// Yields one frame at a time until InitCreateCoroutine's callback clears loop, so
				// AddButtons sees the finished objects.
				bool loop = true;
				CoroutineObject.StartCoroutine (InitCreateCoroutine (new Handler(
					delegate {
						loop = false;
						return;
					}
				)));
				while (loop)
					yield return (0);

				AddButtons ();
				// The full 0..1 range makes the first refresh cover the whole view.
				ActiveUpdate (0f, 1f, 0f, 1f);

			} else {
				AddButtons ();
			}

		}

		Finish.Invoke ();
		yield break;
	}

	/// <summary>
	/// Creates one WorldDifficultyParts instance per anchor, one after another, waiting on each
	/// factory callback. If the callback gives null, that slot adds nothing to ViewObject, so later
	/// entries shift to lower indices.
	/// </summary>
	IEnumerator InitCreateCoroutine(Handler Finish)
	{
		ViewObject.Clear ();

		for(int i=0; i < AnchorList.Count; i++)
		{
			GameObject obj = null;
			HomeDifficultyPanelModel difficultyModel = null;
			bool loop = true;

			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel (HomePartsPfefabsModel.PartsName.WorldDifficultyParts, new HandlerObject(
				delegate (GameObject _obj) {
					obj = _obj;
					difficultyModel = obj.GetComponent< HomeDifficultyPanelModel >();
					loop = false;
					return;			
				}
			));
			while (loop) 
				yield return (0);

			if (obj != null) 
			{
				//ビューオブジェクト取得
				obj.transform.parent = AnchorList[i].transform;
				obj.transform.localPosition = Vector3.zero;

				// Puts the instance on the anchor's layer so it is drawn with that anchor.
				obj.ChangeLayer (AnchorList[i].layer);

				//ビューオブジェクトList登録
				ViewObject.Add (new VariableObjectStatus ());
				ViewObject [ViewObject.Count - 1].VariableObject = obj;
				ViewObject [ViewObject.Count - 1].DifficultyPanelInfo = difficultyModel;

				HomeInnerTransitionModel model = new HomeInnerTransitionModel ();
				// Instance i wires its own Panels[i] button, and command 29 carries i as its
				// argument.
				difficultyModel.Panels [i].Button.viewCamera = AbstractManager<WindowManager>.GetInstance ().GetInnerCamera();
				model.Button = difficultyModel.Panels [i].Button;
				model.DownStateID = 0;
				model.DownType = HomeFactory.HomeScreenType.none;
				model.DownButtonSpecialCommandID = 29;
				model.DownButtonSpecialArguments = new int[1]{i};
				model.HoldStateID = 0;
				model.HoldType = HomeFactory.HomeScreenType.none;
				model.HoldButtonSpecialCommandID = -1;
				model.HoldButtonSpecialArguments = null;

				ViewObject[ViewObject.Count - 1].TransModel.Add (model);
			}
		}

		Finish.Invoke ();
		yield break;
	}

	/// <summary>
	/// For each active anchor i that shows object id, it shows only Panels[i], writes Text[i] to
	/// that panel's texts, and sets the clear markers from types[i]. Data is indexed by anchor and
	/// the object by id; for example, anchor 2 holding object 0 makes object 0 show difficulty 2.
	/// </summary>
	void ObjectViewRefresh(string[] Text, QuestManager.WorldClearType[] types)
	{
		for(int i=0;i<AnchorPositionList.Count;i++)
		{
			if(AnchorPositionList [i].GetActive) 
			{
				int id = AnchorPositionList[i].AnchorID;

				if(id != -1) {

					HomeDifficultyPanelModel infoModel = ViewObject[id].DifficultyPanelInfo;

					for(int j=0;j<infoModel.Panels.Length;j++) infoModel.Panels[j].ThisObj.SetActive (i==j); 

					for(int j=0;j<infoModel.Panels[i].Text.Length;j++)
						infoModel.Panels[i].Text[j].text = Text[i];

					// New, Clear and AllClear each light one marker; any other value hides all
					// three.
					infoModel.ClearType1.SetActive (types[i] == QuestManager.WorldClearType.New ? true : false);
					infoModel.ClearType2.SetActive (types[i] == QuestManager.WorldClearType.Clear ? true : false);
					infoModel.ClearType3.SetActive (types[i] == QuestManager.WorldClearType.AllClear ? true : false);

				}
			}
		}
	}

	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		// The base update runs first, so the redraw reads the anchors' state after it.
		base.ActiveUpdate (minX, maxX, minY, maxY);
		ObjectViewRefresh (Text, types);
	}
}

/// <summary>
/// Event-area list controller: each area gets a stage panel with a monster-frame icon whose sprites
/// and button command depend on whether the area is open.
/// </summary>
public class HomeVariableEventAreaController : HomeVariableControllerBase
{
	/// <summary>
	/// Kept from the last SetCreateObjects for use by ActiveUpdate, one entry per anchor position.
	/// </summary>
	EventAreaInfo[] EventAreaInfos;

	public HomeVariableEventAreaController (HomeVariableModel m, MonoBehaviour CoroutineObj) : base (m, CoroutineObj)
	{
		SetActiveCheckCamera (AbstractManager<ScreenManager>.GetInstance ().NowScreenCamera);
	}

	public void SetCreateObjects(EventAreaInfo[] EventAreaInfos, bool GraphicReflesh, Handler Finish)
	{
		CoroutineObject.StartCoroutine (GraphicRefleshCoroutine (EventAreaInfos, GraphicReflesh, Finish));
	}


	IEnumerator GraphicRefleshCoroutine(EventAreaInfo[] EventAreaInfos, bool GraphicReflesh, Handler Finish)
	{
		this.EventAreaInfos = EventAreaInfos;

		if (GraphicReflesh)
		{
			SetViewCount (EventAreaInfos.Length);
			if (AnchorList == null) 
			{
				AnchorCreate_Area (EventAreaInfos.Length, 10);
				bool loop = true;
				CoroutineObject.StartCoroutine (InitCreateCoroutine (new Handler(
					delegate {
						loop = false;
						return;
					}
				)));
				while (loop)
					yield return (0);

				AddButtons ();
				ActiveUpdate (0f, 1f, 0f, 1f);

			} else {
				AddButtons ();
			}

		}

		Finish.Invoke ();
		yield break;
	}

	IEnumerator InitCreateCoroutine(Handler Finish)
	{
		ViewObject.Clear ();

		// Declared outside the loop but reset before each request, so a failed frame request does
		// not reuse the previous slot's frame.
		GameObject monsterObj = null;
		PlayerUnitAttackFrameModel MonsterFrameModel = null;

		for(int i=0; i < AnchorList.Count; i++)
		{
			GameObject obj = null;
			GameObject ViewObj = null;	

			bool loop = true;

			var parts = HomePartsPfefabsModel.PartsName.EventAreaParts;
			// The panel and frame requests are issued together, and the wait below continues until
			// both callbacks have fired.
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel (parts, 
				new HandlerObject((GameObject _obj) => 
					{
						obj = _obj;
						loop = false;				
					} 
			));

			bool monsterLoop = true;
			monsterObj = null;
			MonsterFrameModel = null;
			// The failure callback also ends the wait, leaving monsterObj null for this slot.
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, 
				new HandlerObject ((GameObject _obj) => 
					{
						monsterObj = _obj;
						monsterLoop = false;
					}),
				new Handler(() => {
					monsterLoop = false;
				}));

			//ビューオブジェクトの取得
			while (loop || monsterLoop) 
				yield return (0);
			
			// ViewObj groups the blank thumbnail sprite and the monster frame, so both can be
			// moved between the panel's left and right icon anchors as one.
			ViewObj = new GameObject ();
			//親オブジェクト
			GameObject ThumbObject = new GameObject ();
			ThumbObject.AddComponent<tk2dSprite> ();
			ThumbObject.transform.parent = ViewObj.transform;
			ViewObj.transform.localPosition = Vector3.zero;

			HomeWorldStagePanelInfoModel panel = null;
			if (obj != null)
			{
				panel = obj.GetComponent< HomeWorldStagePanelInfoModel >();
				obj.transform.parent = AnchorList[i].transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;

			}

			if (monsterObj != null) 
			{
				monsterObj.ChangeLayer (AnchorList [i].layer);
				monsterObj.transform.parent = ViewObj.transform;
				monsterObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
				monsterObj.transform.localScale = Vector3.one;

				MonsterFrameModel = monsterObj.GetComponent< PlayerUnitAttackFrameModel >();
				// The frame's button stays off until CreateObjectThumbnail assigns real commands
				// and enables it.
				monsterObj.GetComponent<tk2dButton>().enabled = false;
			}

			// The view starts under the left icon anchor, or under the list anchor itself if the
			// panel prefab failed.
			if (panel != null) {
				ViewObj.transform.parent = panel.LeftPanel.EnemyIconAnchor.transform;
			} else {
				ViewObj.transform.parent = AnchorList [i].transform;
			}
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;

			ViewObj.ChangeLayer (AnchorList [i].layer);

			//ビューオブジェクトList登録
			ViewObject.Add (new VariableObjectStatus ());
			ViewObject [ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject [ViewObject.Count - 1].WorldStagePanelInfo = panel;
			ViewObject [ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;
			ViewObject [ViewObject.Count - 1].ThumbObject = ThumbObject;

			//クエストパネルのボタンをoffに
			if (panel != null) {
				panel.PanelButton.viewCamera = AbstractManager<ScreenManager>.GetInstance().NowScreenCamera;
				// Disabled and given no-op commands here; CreateObjectThumbnail enables it and
				// writes the area's command.
				panel.PanelButton.enabled = false;

				HomeInnerTransitionModel model = new HomeInnerTransitionModel ();
				model.Button = panel.PanelButton;
				model.DownStateID = 0;
				model.DownType = HomeFactory.HomeScreenType.none;
				model.DownButtonSpecialCommandID = -1;
				model.DownButtonSpecialArguments = null;
				model.HoldStateID = 0;
				model.HoldType = HomeFactory.HomeScreenType.none;
				model.HoldButtonSpecialCommandID = -1;
				model.HoldButtonSpecialArguments = null;

				ViewObject[ViewObject.Count - 1].TransModel.Add (model);
			}
                        
			if (MonsterFrameModel != null) {
				tk2dButton f_button = MonsterFrameModel.GetComponent<tk2dButton>();
				f_button.viewCamera = AbstractManager<ScreenManager>.GetInstance().NowScreenCamera;

				HomeInnerTransitionModel f_model = new HomeInnerTransitionModel ();
				f_model.Button = f_button;
				f_model.DownStateID = 0;
				f_model.DownType = HomeFactory.HomeScreenType.none;
				f_model.DownButtonSpecialCommandID = -1;
				f_model.DownButtonSpecialArguments = null;
				f_model.HoldStateID = 0;
				f_model.HoldType = HomeFactory.HomeScreenType.none;
				f_model.HoldButtonSpecialCommandID = -1;
				f_model.HoldButtonSpecialArguments = null;

				ViewObject[ViewObject.Count - 1].TransModel.Add (f_model);
			}

		}

		Finish.Invoke ();
		yield break;
	}

	/// <summary>
	/// For each active anchor with a panel-backed object and a GraphicId other than -1, it picks
	/// one of three thumbnail cases. If no load is running and nothing is stored, it starts a load
	/// and records it on the anchor. If no load is running and the anchor changed, it copies the
	/// stored sprite. If the anchor changed while a load is running, it shows the dummy thumbnail.
	/// It then places the icon, enables the buttons and writes the open or closed command. Anchors
	/// with GraphicId -1 keep their buttons disabled.
	/// </summary>
	void CreateObjectThumbnail(EventAreaInfo[] EventAreaInfos)
	{
		for(int i=0;i<AnchorPositionList.Count;i++)
		{
			if(AnchorPositionList [i].GetActive) {

				int id = AnchorPositionList[i].AnchorID;
				if (id == -1 || ViewObject[id].WorldStagePanelInfo == null) continue;
				VariableObjectStatus ViewObjectInfo = ViewObject[id];

				if(EventAreaInfos[i].GraphicId != -1)
				{
					if (AnchorPositionList [i].ThumbnailLoadCoroutine == null 
						&& !AnchorPositionList[i].SetObject) {
						AnchorPositionList [i].SetCoroutineData (
							CoroutineObject.StartCoroutine (
								ThumbnailLoadCoroutine (AnchorPositionList [i], EventAreaInfos [i].GraphicId)));
					} else if (AnchorPositionList [i].ThumbnailLoadCoroutine == null
					           && AnchorPositionList [i].ChengeAnchorFlg) {
						
						if (ViewObjectInfo.ThumbObject != null) {
							AnchorPositionList [i].AnchorChenge (ViewObjectInfo.ThumbObject.GetComponent<tk2dSprite> ());

							// Example: if object id was last drawn by anchor 3 and is now drawn by
							// anchor 5, anchor 3 is marked changed so its next refresh redraws it.
							if (ViewObjectInfo.SetThumbID != i && ViewObjectInfo.SetThumbID != -1)
								AnchorPositionList [ViewObjectInfo.SetThumbID].ChengeAnchorFinish ();

							ViewObjectInfo.SetThumbID = i;
						}

					} else if (AnchorPositionList[i].ChengeAnchorFlg && ViewObjectInfo.ThumbObject != null) {
						tk2dSprite obj = ViewObjectInfo.ThumbObject.GetComponent<tk2dSprite> ();
						MonsterThumbnailGraphicModel model = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
						obj.SetSprite (model.Collection, model.ThumbnailGraphicName);
					}

					// Even positions use the left half and odd positions the right, matching the
					// half ObjectViewRefresh shows; position 3 goes right.
					if (i % 2 == 0) 
					{ 
						ViewObjectInfo.VariableObject.transform.parent = ViewObjectInfo.WorldStagePanelInfo.LeftPanel.EnemyIconAnchor.transform;
						ViewObjectInfo.VariableObject.transform.localPosition = Vector3.zero;
					} else {
						ViewObjectInfo.VariableObject.transform.parent = ViewObjectInfo.WorldStagePanelInfo.RightPanel.EnemyIconAnchor.transform;
						ViewObjectInfo.VariableObject.transform.localPosition = Vector3.zero;
					}

					ViewObjectInfo.WorldStagePanelInfo.PanelButton.enabled = true;
					if (ViewObjectInfo.MonsterFrameModel != null)
						ViewObjectInfo.MonsterFrameModel.GetComponent<tk2dButton>().enabled = true;

					foreach(HomeInnerTransitionModel m in ViewObjectInfo.TransModel)
					{
						// Open areas get state 6, Quest, command 12 with arguments [AreaId, 3,
						// SectionId]; closed areas get state -1 and command 99 with [AreaId].
						if (EventAreaInfos [i].IsOpen) {
							m.DownStateID = 6;
							m.DownType = HomeFactory.HomeScreenType.Quest;
							m.DownButtonSpecialCommandID = 12;
							m.DownButtonSpecialArguments = new int[3] {EventAreaInfos [i].AreaId, 3, EventAreaInfos [i].SectionId};
						} else {
							m.DownStateID = -1;
							m.DownType = HomeFactory.HomeScreenType.none;
							m.DownButtonSpecialCommandID = 99;
							m.DownButtonSpecialArguments = new int[1]{ EventAreaInfos[i].AreaId };
						}
					}
				}

			}
		}
	}

	/// <summary>
	/// For each active panel-backed anchor it writes the area name and shows one half while hiding
	/// the other. It sets clear markers and event-type panels for open areas, or a closed panel
	/// otherwise. It also sets the ranking roots, the remaining-time text and the frame sprites for
	/// the area's attribute.
	/// </summary>
	void ObjectViewRefresh(EventAreaInfo[] EventAreaInfos)
	{
		for(int i=0;i<AnchorPositionList.Count;i++)
		{
			if(AnchorPositionList [i].GetActive)
			{
				int id = AnchorPositionList[i].AnchorID;

				if(id != -1 && ViewObject [id].WorldStagePanelInfo != null) 
				{
					HomeWorldStagePanelInfoModel viewObject = ViewObject [id].WorldStagePanelInfo;

					for (int k = 0; k < viewObject.PanelText.Length; k++) {
						viewObject.PanelText [k].text = EventAreaInfos [i].AreaName; 
					}

					HomeWorldStagePanelStatus panel, target;
					if(i % 2 == 0) {
						panel = viewObject.LeftPanel;
						target = viewObject.RightPanel;
					} else {
						panel = viewObject.RightPanel;
						target = viewObject.LeftPanel;
					}

					SetAreaPanelStatus (panel, true);
					SetAreaPanelStatus (target, false);

					//開放確認
					if (EventAreaInfos [i].IsOpen) 
					{
						SetAreaPanelClearType (panel, EventAreaInfos[i].ClearType);

						// Exactly one of these panels shows, for SectionId 3, 4, 5 or 6; other ids
						// show none.
						viewObject.DailyEventPanel.SetActive (EventAreaInfos [i].SectionId == 3 ); //デイリー
						viewObject.PeriodEventPanel.SetActive (EventAreaInfos [i].SectionId == 4 ); //ポイントor討伐戦
						viewObject.SingleEventPanel.SetActive (EventAreaInfos [i].SectionId == 5 ); //単発
						viewObject.WeekDayPanel.SetActive( EventAreaInfos [i].SectionId == 6 ); //Weekday
						viewObject.ClosePanel.SetActive (false);

					} else { //討伐戦用の閉じてるパネルに切り替え

						panel.ClearType1.SetActive (false);
						panel.ClearType2.SetActive (false);
						panel.ClearType3.SetActive (false);
						viewObject.DailyEventPanel.SetActive (false);
						viewObject.PeriodEventPanel.SetActive (false);
						viewObject.SingleEventPanel.SetActive (false);
						viewObject.WeekDayPanel.SetActive (false);

						if(viewObject.ClosePanel != null)
							viewObject.ClosePanel.SetActive (true);		
					}

					// Only the shown half's ranking roots are checked for null before both halves
					// are used. SectionId 3 selects root 0, SectionId 4 selects 1 when ranked and
					// 2 otherwise, and any other id hides all roots.
					if (panel.RankingRoot != null) {

						for (int k = 0; k < target.RankingRoot.Length; k++)
							target.RankingRoot [k].SetActive (false);

						int activeType = -1;
						if (EventAreaInfos [i].SectionId == 3)
							activeType = 0;
						else if (EventAreaInfos [i].SectionId == 4) {
							if (EventAreaInfos [i].IsRanking)
								activeType = 1;
							else
								activeType = 2;
						}

						for (int k = 0; k < panel.RankingRoot.Length; k++) {
							panel.RankingRoot [k].SetActive (activeType == k);
						}

					}

					// A zero remaining time hides both period roots. Otherwise SectionId 3 uses
					// the daily texts and all others use the period texts.
					if (EventAreaInfos [i].RemainTime == TimeSpan.Zero) {
						panel.PeriodRoot.SetActive (false); 
						panel.DailyPeriodRoot.SetActive (false); //Daily用
					} else {
						tk2dTextMesh[] target2 = null;
						if (EventAreaInfos [i].SectionId == 3) {
							panel.PeriodRoot.SetActive (false); 
							panel.DailyPeriodRoot.SetActive (true);//Daily用
							target2 = panel.DailyPeriodText;
						} else {
							panel.PeriodRoot.SetActive (true); 
							panel.DailyPeriodRoot.SetActive (false);//Daily用
							target2 = panel.PeriodText;
						}
						
						for (int k = 0; k < target2.Length; k++) {
							int RD = EventAreaInfos [i].RemainTime.Days;
							int RH = EventAreaInfos [i].RemainTime.Hours;
							int RM = EventAreaInfos [i].RemainTime.Minutes;
							// Shows only the largest nonzero unit: 1 day 5 hours gives "1日", 3
							// hours 20 minutes gives "3時間", and 45 minutes gives "45分".
							if(RD > 0){
								target2[k].text = RD.ToString()+"日";
							} else if(RH > 0) {
								target2[k].text = RH.ToString()+"時間";
							} else {
								target2[k].text = RM.ToString()+"分";
							}
						}
					}


					// The first position hides PointRoot again after SetAreaPanelStatus showed it.
					if (i == 0)
						panel.PointRoot.SetActive (false);


					panel.StaminaHalfRoot.SetActive (false);
					target.StaminaHalfRoot.SetActive (false);

					PlayerUnitAttackFrameModel model = ViewObject [id].MonsterFrameModel;
					// Attibute indexes both sprite-name arrays, so it must be within their
					// lengths.
					if (model != null) {
						model.UnitFrameSprite.GetComponent<tk2dSprite> ().SetSprite (
							model.UnitFrameSpriteNames [EventAreaInfos [i].Attibute]);
						model.UnitDecoSprite.GetComponent<tk2dSprite> ().SetSprite (
							model.UnitDecoSpriteNames [EventAreaInfos [i].Attibute]);
					}
				}
			}
		}
	}

	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		// The order is base update, then thumbnails and buttons, then texts, all against the same
		// anchor state.
		base.ActiveUpdate (minX, maxX, minY, maxY);
		CreateObjectThumbnail (EventAreaInfos);
		ObjectViewRefresh (EventAreaInfos);
	}

	/// <summary>
	/// Toggles one half's roots together; only PeriodRoot may be null, so the others must be
	/// assigned.
	/// </summary>
	void SetAreaPanelStatus(HomeWorldStagePanelStatus PanelInfoModel, bool flg)
	{
		PanelInfoModel.EnemyIconAnchor.SetActive (flg);
		PanelInfoModel.PointRoot.SetActive (flg);
		PanelInfoModel.ClearRoot.SetActive (flg);
		if (PanelInfoModel.PeriodRoot != null)
			PanelInfoModel.PeriodRoot.SetActive (flg);
		PanelInfoModel.DailyPeriodRoot.SetActive (flg);
		PanelInfoModel.SealedIcon.SetActive(flg);
	}

	/// <summary>
	/// Clears all three markers first, so an unlisted clear type shows none.
	/// </summary>
	void SetAreaPanelClearType(HomeWorldStagePanelStatus PanelInfoModel, QuestManager.WorldClearType type){
		PanelInfoModel.ClearType1.SetActive (false); 
		PanelInfoModel.ClearType2.SetActive (false); 
		PanelInfoModel.ClearType3.SetActive (false); 
		if (type == QuestManager.WorldClearType.New) {
			//新規
			PanelInfoModel.ClearType1.SetActive (true); 
		} else if (type == QuestManager.WorldClearType.Clear) {
			//クリア
			PanelInfoModel.ClearType2.SetActive (true); 
		} else if (type == QuestManager.WorldClearType.AllClear) {
			//オールクリア
			PanelInfoModel.ClearType3.SetActive (true); 
		}
	}
}
