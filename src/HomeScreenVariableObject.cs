/*
 * Two list controllers built on HomeVariableControllerBase fill scrolling home-screen lists. The
 * first shows ranking or accumulated-point reward panels, each with up to five reward slots. The
 * second shows one rod panel per entry. Both follow the same path: a public call starts
 * GraphicRefleshCoroutine on the shared coroutine MonoBehaviour, which stores the data and sets
 * the view count. On the first build it creates anchors, waits for InitCreateCoroutine to fill
 * ViewObject from asynchronous factories, adds buttons and calls ActiveUpdate. ActiveUpdate runs
 * the base update, then CreateObjectThumbnail, then ObjectViewRefresh. Data arrays are read by
 * anchor-position index i, while pooled view objects are reached through that position's AnchorID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows either ranking rewards or accumulated-point rewards, as chosen by
/// RankingManager.ViewableRewardType when the list is built and when it is refreshed.
/// </summary>
public class HomeVariableRankingRewardController : HomeVariableControllerBase
{
	private CRankingRewardMasters[] RankItems;
	private CAccumulationPointRewardMasters[] PointItems;
	/// <summary>
	/// One CItemList array per panel, built by SetItemList from whichever reward array matches the
	/// current reward type; CreateObjectThumbnail reads it by anchor-position index.
	/// </summary>
	private List<CItemList[]> Items;
	/// <summary>
	/// A rank range whose Upper reaches this limit is labelled as open-ended; for example, Lower
	/// 1001 with Upper 1000000 becomes "1001位以下の報酬".
	/// </summary>
	private int RankingUpperLimit = 1000000;
	/// <summary>
	/// Number of reward slots built into every panel; it sizes SetThumbIDs and the frame, thumbnail
	/// and transition arrays, and slots past a reward's item count are hidden.
	/// </summary>
	private int ItemMaxCount = 5;

	//コンストラクタ
	public HomeVariableRankingRewardController(HomeVariableModel m, MonoBehaviour CoroutineObj)
		: base(m, CoroutineObj)
	{
		// Gives the base class the inner window camera as the camera used for its active checks.
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}

	//パネル生成コールメソッド
	public void CreatePanel(CRankingRewardMasters[] RankItems, CAccumulationPointRewardMasters[] PointItems, bool GraphicRefresh, Handler Finish)
	{
		// Returns at once; the panels are built later, so callers must rely on Finish to know the
		// work is done.
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(RankItems, PointItems, GraphicRefresh, Finish));
	}

	//パネル生成コールメソッド
	private IEnumerator GraphicRefleshCoroutine(CRankingRewardMasters[] RankItems, CAccumulationPointRewardMasters[] PointItems, bool GraphicReflesh, Handler Finish)
	{
		// Both arrays are stored even when GraphicReflesh is false, so later ActiveUpdate calls
		// read the new data.
		this.RankItems = RankItems;
		this.PointItems = PointItems;
		if (GraphicReflesh)
		{
			// Items and the view count are rebuilt only on a graphic refresh.
			Items = SetItemList(RankItems, PointItems);
			SetViewCount(Items.Count);
			// A null AnchorList marks the first build; anchors and panels are then created once
			// and reused by later refreshes.
			if (AnchorList == null)
			{
				AnchorCreate(Items.Count, model.PlacementRevers, 10);
				bool loop = true;
				// The Finish callback clears a local flag, and this loop yields one frame at a
				// time until then. This ensures AddButtons runs only after ViewObject holds every
				// panel.
				CoroutineObject.StartCoroutine(InitCreateCoroutine(new Handler(() => { loop = false; return; })));
				while (loop)
					yield return 0;
				AddButtons();
				// A first full-range update fills thumbnails and texts for the positions that
				// start active.
				ActiveUpdate(0, 1, 0, 1);
			}
			else
			{
				AddButtons();
			}
		}
		
		// Finish is reached on every path, including when GraphicReflesh is false.
		Finish();
	}

	/// <summary>
	/// For each anchor, loads one reward panel, then builds five slots. Each slot gets a thumbnail
	/// sprite, an item frame and a monster frame, and the coroutine waits for each factory callback
	/// before the next request. Everything is recorded in a new VariableObjectStatus, so ViewObject
	/// ends with one entry per anchor in anchor order.
	/// </summary>
	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		// Clearing first keeps ViewObject indexes equal to anchor indexes.
		ViewObject.Clear();
		GameObject panelObj = null;
		bool panelLoop = false;
		GameObject o = null;
		bool loop = false;
		for (int i = 0; i < AnchorList.Count; i++)
		{
			panelLoop = true;
			// The factory hands the panel to the callback, which also ends the wait below.
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.RankingRewardPanel, (b) => { panelObj = b; panelLoop = false; return; });
			while (panelLoop) { yield return 0; }

			RankingRewardPanelModel panel = null;
			if (panelObj != null)
			{
				panel = panelObj.GetComponent<RankingRewardPanelModel>();
				panelObj.transform.parent = AnchorList[i].transform;
				panelObj.transform.localPosition = Vector3.zero;
				panelObj.transform.localScale = Vector3.one;
				GameObjectExtension.ChangeLayer(panelObj, AnchorList[i].layer);
			}

			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = panelObj;
			ViewObject[ViewObject.Count - 1].RankRewardPanel = panel;
			ViewObject[ViewObject.Count - 1].SetThumbIDs = new int[ItemMaxCount];
			// -1 in SetThumbIDs means no anchor position owns that slot yet; CreateObjectThumbnail
			// compares against it before handing a slot over.
			for (int addCounter = 0; addCounter < ViewObject[ViewObject.Count - 1].SetThumbIDs.Length; addCounter++) ViewObject[ViewObject.Count - 1].SetThumbIDs[addCounter] = -1;
			List<ItemFrameModel> ItemFrameList = new List<ItemFrameModel>();
			List<PlayerUnitAttackFrameModel> MonsterFrameList = new List<PlayerUnitAttackFrameModel>();
			List<GameObject> ThumbObjectsList = new List<GameObject>();

			for (int itemCounter = 0; itemCounter < ItemMaxCount; itemCounter++)
			{
				// The thumbnail starts under the panel; CreateObjectThumbnail later moves it into
				// the item or monster frame that the reward needs.
				GameObject ThumbObject = new GameObject();
				ThumbObject.AddComponent<tk2dSprite>();
				ThumbObject.transform.parent = panelObj.transform;

				//アイテムフレーム
				o = null;
				loop = true;
				// The item frame is created hidden and is shown only when its slot holds a
				// non-monster reward.
				AbstractManager<ItemGraphicFactory>.GetInstance().CreateItemFrame((b) => { o = b; loop = false; return; });
				while (loop) { yield return 0; }

				o.transform.parent = panel.ItemAnchors[itemCounter].transform;
				o.transform.localPosition = Vector3.zero;
				o.transform.localScale = Vector3.one;
				GameObjectExtension.ChangeLayer(o, panel.ItemAnchors[itemCounter].layer);
				o.SetActive(false);
				ItemFrameList.Add(o.GetComponent<ItemFrameModel>());

				//モンスターフレーム
				o = null;
				loop = true;
				// Either callback clears loop, so the wait ends on both paths.
				AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, (b) => { o = b; loop = false; return; }, () => { loop = false; return; });
				while (loop) { yield return 0; }

				o.transform.parent = panel.UnitAnchors[itemCounter].transform;
				o.transform.localPosition = Vector3.zero;
				o.transform.localScale = Vector3.one;
				GameObjectExtension.ChangeLayer(o, panel.UnitAnchors[itemCounter].layer);
				o.SetActive(false);
				MonsterFrameList.Add(o.GetComponent<PlayerUnitAttackFrameModel>());


				// Holding a slot button runs the item-info command; its arguments are filled per
				// reward in CreateObjectThumbnail, and TransModel entries follow slot order.
				HomeInnerTransitionModel trans_model = new HomeInnerTransitionModel();
				panel.AnchorButtons[itemCounter].viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
				trans_model.Button = panel.AnchorButtons[itemCounter];
				trans_model.HoldButtonSpecialCommandID = (int)HomeScreenManager.SpecialCommand.ShowInfoItem;
				trans_model.HoldButtonSpecialArguments = null;
				ViewObject[ViewObject.Count - 1].TransModel.Add(trans_model);

				ThumbObjectsList.Add(ThumbObject);
			}
			// These arrays are ordered by slot index, matching ItemAnchors, UnitAnchors and
			// ItemValueModel on the panel.
			ViewObject[ViewObject.Count - 1].ItemFrameModels = ItemFrameList.ToArray();
			ViewObject[ViewObject.Count - 1].MonsterFrameModels = MonsterFrameList.ToArray();
			ViewObject[ViewObject.Count - 1].ThumbObjects = ThumbObjectsList.ToArray();

		}

		Finish();
	}

	/// <summary>
	/// For each active anchor position, one of three branches runs. If nothing is loaded and no
	/// load is running, it starts a load. If the load has finished and the anchor changed, it
	/// reparents the thumbnails into the right frames. If a load is still running and the anchor
	/// changed, it shows placeholder sprites. Every active position with items then gets its hold
	/// arguments and value visibility set.
	/// </summary>
	private void CreateObjectThumbnail(List<CItemList[]> Items)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				// AnchorID picks the pooled view object, while i picks the reward data shown in
				// it.
				int index = AnchorPositionList[i].AnchorID;
				VariableObjectStatus status = ViewObject[index];
				RankingRewardPanelModel panel = ViewObject[index].RankRewardPanel;

				if (Items[i] != null)
				{
					if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject)
					{
						// The stored coroutine handle makes the next pass skip this branch until
						// the anchor position clears it.
						AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine_Item2(AnchorPositionList[i], Items[i], 5)));
					}
					else if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg)
					{
						AnchorPositionList[i].AnchorChenge(status.ThumbObjects);
						// All frames are hidden first, then only the frame matching each reward's
						// kind is shown again.
						for (int counter = 0; counter < status.MonsterFrameModels.Length; counter++) status.MonsterFrameModels[counter].gameObject.SetActive(false);
						for (int counter = 0; counter < status.ItemFrameModels.Length; counter++) status.ItemFrameModels[counter].gameObject.SetActive(false);
						for (int j = 0; j < Items[i].Length; j++)
						{
							// Category id 5 is handled as a monster here and in SetRewarditemList.
							// Its thumbnail goes under the monster frame's MonsterAnchor; any
							// other category goes under the item frame's ThumbAnchor.
							status.MonsterFrameModels[j].gameObject.SetActive(Items[i][j].ItemCategoryTypeMastersId == 5);
                            status.ItemFrameModels[j].gameObject.SetActive(Items[i][j].ItemCategoryTypeMastersId != 5);
							if(Items[i][j].ItemCategoryTypeMastersId == 5){
								status.ThumbObjects[j].transform.parent = status.MonsterFrameModels[j].MonsterAnchor.transform;
							}else{
								status.ThumbObjects[j].transform.parent = status.ItemFrameModels[j].ThumbAnchor.transform;
							}
							status.ThumbObjects[j].transform.localPosition = Vector3.zero;
							status.ThumbObjects[j].transform.localScale = Vector3.one;
							GameObjectExtension.ChangeLayer(status.ThumbObjects[j], panel.ItemAnchors[j].layer);
							// SetThumbIDs[j] records which anchor position last used slot j of
							// this pooled object. For example, if an object moves from position 3
							// to position 8, position 3 is told its change is finished, and the
							// slot is then marked 8.
							if (status.SetThumbIDs[j] != i && status.SetThumbIDs[j] != -1) AnchorPositionList[status.SetThumbIDs[j]].ChengeAnchorFinish();
							status.SetThumbIDs[j] = i;
						}
					}
					else if (AnchorPositionList[i].ChengeAnchorFlg)
					{
						// While the load is still running, the slots show placeholder sprites from
						// the factories instead of real thumbnails.
						for (int counter = 0; counter < status.MonsterFrameModels.Length; counter++) status.MonsterFrameModels[counter].gameObject.SetActive(false);
						for (int counter = 0; counter < status.ItemFrameModels.Length; counter++) status.ItemFrameModels[counter].gameObject.SetActive(false);
						for (int j = 0; j < Items[i].Length; j++)
						{
							status.MonsterFrameModels[j].gameObject.SetActive(Items[i][j].ItemCategoryTypeMastersId == 5);
                            status.ItemFrameModels[j].gameObject.SetActive(Items[i][j].ItemCategoryTypeMastersId != 5);
							if(Items[i][j].ItemCategoryTypeMastersId == 5){
								if (status.ThumbObject != null)
								{
									tk2dSprite spr = status.ThumbObject.GetComponent<tk2dSprite>();
									MonsterThumbnailGraphicModel model = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
									spr.SetSprite(model.Collection, model.ThumbnailGraphicName);
								}
							}else{
								if (status.ThumbObjects[j] != null)
								{
									tk2dSprite spr = status.ThumbObjects[j].GetComponent<tk2dSprite>();
									tk2dSpriteCollectionData collection;
									string spriteName;
									AbstractManager<ItemGraphicFactory>.GetInstance().GetDummyItemThumbnail(out collection, out spriteName);
									spr.SetSprite(collection, spriteName);
								}
							}

						}

					}

					// Monster slots get their MastersId as the hold argument, so holding can show
					// that monster; other rewards get null.
					for (int j = 0; j < Items[i].Length; j++)
					{
						CItemList info = Items[i][j];
						HomeInnerTransitionModel trans_model = status.TransModel[j];

						if (info.ItemCategoryTypeMastersId == 5)
						{
							trans_model.HoldButtonSpecialArguments = new int[] { info.MastersId };
						}
						else
						{
							trans_model.HoldButtonSpecialArguments = null;
						}
						panel.ItemValueModel[j].Root.SetActive(true);
					}
					// Slots from the item count up to ItemMaxCount are hidden; for example, 3
					// items hides slots 3 and 4. Each list fits only if it has at most
					// ItemMaxCount entries.
					for (int counter = Items[i].Length; counter < ItemMaxCount; counter++)
					{
						status.ItemFrameModels[counter].gameObject.SetActive(false);
						status.MonsterFrameModels[counter].gameObject.SetActive(false);
						panel.ItemValueModel[counter].Root.SetActive(false);
					}
				}
			}

		}
	}

	/// <summary>
	/// Writes each active panel's header, reward values and badge for the current reward type,
	/// skipping positions whose AnchorID is -1.
	/// </summary>
	private void ObjectViewRefresh(CRankingRewardMasters[] RankItems, CAccumulationPointRewardMasters[] PointItems)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int index = AnchorPositionList[i].AnchorID;
				if (index != -1)
				{
					VariableObjectStatus status = ViewObject[index];
					RankingRewardPanelModel panel = ViewObject[index].RankRewardPanel;

					switch (AbstractManager<RankingManager>.GetInstance().ViewableRewardType)
					{
						//ランキング報酬
						case RankingManager.ViewReward.Ranking:
							panel.RankingPlate.SetActive(true);
							panel.PointPlateRoot.SetActive(false);
							panel.PointAchievementBadge.SetActive(false);
							// Single-rank check comes first: Lower 1 and Upper 1 gives "1位の報酬".
							// Otherwise Upper at or above the limit gives the open-ended form, and
							// anything else a range such as "11位～50位の報酬".
							if (RankItems[i].Lower == RankItems[i].Upper)
							{
								panel.RankingAchivementText.text = string.Format("{0}位の報酬", RankItems[i].Lower);
							}
							else if (RankItems[i].Upper >= RankingUpperLimit)
							{
								panel.RankingAchivementText.text = string.Format("{0}位以下の報酬", RankItems[i].Lower);
							}
							else
							{
								panel.RankingAchivementText.text = string.Format("{0}位～{1}位の報酬", RankItems[i].Lower, RankItems[i].Upper);
							}

							SetRewarditemList(panel, status, RankItems[i].ItemList);

							break;
						//ポイント報酬
						case RankingManager.ViewReward.Point:
							// The player's event point is fetched once per visible point panel and
							// compared with each panel's NeedValue.
							int MyPoint = AbstractManager<RankingManager>.GetInstance().GetMyEventPoint();

							panel.RankingPlate.SetActive(false);
							panel.PointPlateRoot.SetActive(true);
							// パネルに書かれている必要ポイント
							panel.PointAchivementText.text = string.Format("{0}pt 達成報酬", PointItems[i].NeedValue);

							SetRewarditemList(panel, status, PointItems[i].ItemList);

							// 達成していればパネルに「達成」テクスチャを張る
							bool isAchievement = (PointItems[i].NeedValue <= MyPoint);
							panel.PointAchievementBadge.SetActive(isAchievement);

							break;
					}
				}
			}

		}
	}
	/// <summary>
	/// Base update, thumbnail handling and text refresh run in this order over the same
	/// AnchorPositionList; the last two read Items, RankItems and PointItems stored by the refresh
	/// coroutine.
	/// </summary>
	public override void ActiveUpdate(float minX = 0f, float maxX = 1, float minY = 0f, float maxY = 1)
	{
		//作成オブジェクトの更新処理
		base.ActiveUpdate(minX, maxX, minY, maxY);
		//サムネイル生成
		CreateObjectThumbnail(Items);
		//パネル部の表示更新
		ObjectViewRefresh(RankItems, PointItems);
	}

	/// <summary>
	/// Copies each entry's ItemList from the array that matches the reward type; any other type
	/// yields an empty list. The count becomes the view and anchor count, so three rank entries
	/// give three panels.
	/// </summary>
	private List<CItemList[]> SetItemList(CRankingRewardMasters[] RankItems, CAccumulationPointRewardMasters[] PointItems)
	{
		List<CItemList[]> Items = new List<CItemList[]>();
		if (AbstractManager<RankingManager>.GetInstance().ViewableRewardType == RankingManager.ViewReward.Ranking)
		{
			foreach (CRankingRewardMasters item in RankItems)
			{
				Items.Add(item.ItemList);
			}
		}
		else if (AbstractManager<RankingManager>.GetInstance().ViewableRewardType == RankingManager.ViewReward.Point)
		{
			foreach (CAccumulationPointRewardMasters item in PointItems)
			{
				Items.Add(item.ItemList);
			}
		}
		return Items;
	}

	/// <summary>
	/// 一覧表示用のアイテムリストの作成
	/// </summary>
	private void SetRewarditemList(RankingRewardPanelModel model, VariableObjectStatus variableObj, CItemList[] ItemListArray)
	{
		// Monster rewards recolour the slot's unit frame and decoration by the monster's
		// attribute. Other rewards show one rarity star. In both cases the quantity is written
		// into the slot's value texts.
		for (int listCount = 0; listCount < ItemListArray.Length; listCount++)
		{
			CItemList item = ItemListArray[listCount];
			if (item.ItemCategoryTypeMastersId == 5)
			{
				//モンスター（プレイヤーユニットフレームの色替え）
				df_MonsterStatus monsterStatus = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(item.MastersId);
				// The monster's Attribute is used directly as the index into the frame and
				// decoration sprite-name arrays.
				variableObj.MonsterFrameModels[listCount].UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(variableObj.MonsterFrameModels[listCount].UnitFrameSpriteNames[monsterStatus.Attribute]);
				variableObj.MonsterFrameModels[listCount].UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(variableObj.MonsterFrameModels[listCount].UnitDecoSpriteNames[monsterStatus.Attribute]);
			}
			else
			{
				//アイテム（アイテムレアリティスター）
				ItemInfoModelBase item_info = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(item.ItemCategoryTypeMastersId, item.MastersId);
				for (int raireCount = 0; raireCount < variableObj.ItemFrameModels[listCount].RareStarObjects.Length; raireCount++)
				{
					// Only the star at index Rarity-1 stays active; for example, rarity 3 shows
					// star index 2, and a rarity outside the array shows none.
					variableObj.ItemFrameModels[listCount].RareStarObjects[raireCount].SetActive(raireCount == item_info.Rarity - 1);
				}
			}

			for (int valueCount = 0; valueCount < model.ItemValueModel[listCount].Text.Length; valueCount++)
			{
				// Every text in the slot receives the same quantity string.
				model.ItemValueModel[listCount].Text[valueCount].text = item.Value.ToString();
			}
		}
	}

	public float GetScroll(int count)
	{
		// Returns the base class's scroll height for the given count.
		return GetScrollHeight(count);
	}
}

/// <summary>
/// Shows one rod per entry. Each anchor holds both a base panel and a sub panel, and SeriesStage
/// decides which one is visible and which receives the rod frame.
/// </summary>
public class HomeVariableRod2Controller :HomeVariableControllerBase 
{
	/// <summary>
	/// Rod entries read by anchor-position index in CreateObjectThumbnail and ObjectViewRefresh.
	/// </summary>
	private RodBoxInfo[] Status;
	/// <summary>
	/// Passed to ObjectViewRefresh; when true, panels show Root2 instead of Root1.
	/// </summary>
	private bool ChageInfo;
	//コンストラクタ
	public HomeVariableRod2Controller(HomeVariableModel m, MonoBehaviour CoroutineObj)
		: base(m, CoroutineObj)
	{
		// Gives the base class the inner window camera as the camera used for its active checks.
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}

	//パネル生成コールメソッド
	public void SetCreateObjects(RodBoxInfo[] Status, bool ChageInfo, bool GraphicReflesh, Handler Finish)
	{
		// Returns at once; Finish reports when the coroutine is done.
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(Status, ChageInfo,GraphicReflesh, Finish));
	}

	//パネル生成コールメソッド
	private IEnumerator GraphicRefleshCoroutine(RodBoxInfo[] Status,bool ChageInfo, bool GraphicReflesh, Handler Finish)
	{
		this.Status = Status;
		this.ChageInfo = ChageInfo;
		// The data and the refresh flag are stored before the branch, so later ActiveUpdate calls
		// use them even without a rebuild.
		SetGraphicReflash(GraphicReflesh);
		if (GraphicReflesh)
		{
			
			SetViewCount(Status.Length);
			if (AnchorList == null)
			{
				AnchorCreate(Status.Length, model.PlacementRevers, 10);
				bool loop = true;
				// Waits frame by frame until InitCreateCoroutine calls back, so AddButtons sees a
				// full ViewObject.
				CoroutineObject.StartCoroutine(InitCreateCoroutine(new Handler(() => { loop = false; return; })));
				while (loop)
					yield return 0;
				AddButtons();
				ActiveUpdate(0, 1, 0, 1);
				}
			else
			{
				AddButtons();
			}
		}
		
		// Finish is called whether or not a rebuild happened.
		Finish();
	}

	/// <summary>
	/// Per anchor, requests the base panel, the sub panel and the rod frame at once, then waits
	/// until all three callbacks have cleared their flags before placing them.
	/// </summary>
	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		ViewObject.Clear();
		GameObject o = null;
		GameObject o_sub = null;
		GameObject o_frame = null;

		bool loop = false;
		bool loop_sub = false;
		bool loop_frame = false;
		RodFrameModel MonsterFrameModel = null;


		for (int i = 0; i < AnchorList.Count; i++)
		{
			loop = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.RodPanelBaseParts, (b) => { o = b; loop = false; return; });

			loop_sub = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.RodPanelSubParts, (b) => { o_sub = b; loop_sub = false; return; });

			loop_frame = true;
			AbstractManager<RodFactory>.GetInstance().CreateFrame((b) => { o_frame = b; loop_frame = false; return; }, () => { loop_frame = false; return; });

			// Continues yielding while any of the three requests is still pending.
			while (loop || loop_sub || loop_frame)
			{
				yield return 0;
			}


			HomeRodPanelBase panelb = null;
			HomeRodPanelSub panels = null;
			if (o != null)
			{
				panelb = o.GetComponent<HomeRodPanelBase>();
				o.transform.parent = AnchorList[i].transform;
				o.transform.localPosition = Vector3.zero;
				o.transform.localScale = Vector3.one;
			}

			if (o_sub != null)
			{
				panels = o_sub.GetComponent<HomeRodPanelSub>();
				o_sub.transform.parent = AnchorList[i].transform;
				o_sub.transform.localPosition = Vector3.zero;
				o_sub.transform.localScale = Vector3.one;
			}

			if (o_frame != null)
			{
				GameObjectExtension.ChangeLayer(o_frame, AnchorList[i].layer);
				// The frame starts under the base panel's thumbnail anchor; CreateObjectThumbnail
				// moves it under the sub panel when SeriesStage is not 0.
				o_frame.transform.parent = panelb.RodThumbAnchor.transform;
				o_frame.transform.localPosition = new Vector3(0, 0, 0);
				o_frame.transform.localScale = Vector3.one;
				MonsterFrameModel = o_frame.GetComponent<RodFrameModel>();
			}

			// Each rod gets its own thumbnail sprite inside the frame's ThumbAnchor.
			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			ThumbObject.transform.parent = MonsterFrameModel.ThumbAnchor.transform;


			ViewObject.Add(new VariableObjectStatus());
			// VariableObject holds the rod frame, and that frame is what CreateObjectThumbnail
			// reparents between the two panels.
			ViewObject[ViewObject.Count - 1].VariableObject = o_frame;
			ViewObject[ViewObject.Count - 1].RodFrameInfo = MonsterFrameModel;
			ViewObject[ViewObject.Count - 1].RodPanelBaseInfo = panelb;
			ViewObject[ViewObject.Count - 1].RodPanelSubInfo = panels;
			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;

			panelb.Collider.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
            // Both panels start hidden; CreateObjectThumbnail shows the one that matches
            // SeriesStage.
            panelb.gameObject.SetActive(false);
			panels.Collider.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
            panels.gameObject.SetActive(false);

			// TransModel[0] belongs to the base panel's collider and TransModel[1] to the sub
			// panel's. Both use the same settings: a tap opens the rod composite view and a hold
			// shows rod info. Their arguments are filled later with the rod master id.
			HomeInnerTransitionModel model = new HomeInnerTransitionModel();
			model = new HomeInnerTransitionModel();
			model.Button = panelb.Collider;
			model.DownStateID = (int)HomeStateMachineAction.HomeScreenState.TouchWhite;
			model.DownSoundID = 2;
			model.DownType = HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID = (int)HomeScreenManager.SpecialCommand.RodCompositeViewScreen;
			model.DownButtonSpecialArguments = null;
			model.HoldStateID = (int)HomeStateMachineAction.HomeScreenState.TouchWhite;
			model.HoldSoundID = 2;
			model.HoldType = HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID = (int)HomeScreenManager.SpecialCommand.ShowInfoRod;
			model.HoldButtonSpecialArguments = null;
			ViewObject[ViewObject.Count - 1].TransModel.Add(model);


			model = new HomeInnerTransitionModel();
			model.Button = panels.Collider;
			model.DownStateID = (int)HomeStateMachineAction.HomeScreenState.TouchWhite;
			model.DownSoundID = 2;
			model.DownType = HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID = (int)HomeScreenManager.SpecialCommand.RodCompositeViewScreen;
			model.DownButtonSpecialArguments = null;
			model.HoldStateID = (int)HomeStateMachineAction.HomeScreenState.TouchWhite;
			model.HoldSoundID = 2;
			model.HoldType = HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID = (int)HomeScreenManager.SpecialCommand.ShowInfoRod;
			model.HoldButtonSpecialArguments = null;
			ViewObject[ViewObject.Count - 1].TransModel.Add(model);
		}

		Finish();
	}

	/// <summary>
	/// Skips entries whose RodGraphicID is -1 and otherwise uses the same three branches as the
	/// reward list: start a load, reattach a finished thumbnail after an anchor change, or show a
	/// placeholder while loading.
	/// </summary>
	private void CreateObjectThumbnail(RodBoxInfo[] Status)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int index = AnchorPositionList[i].AnchorID;
				VariableObjectStatus status = ViewObject[index];
				if (Status[i].BaseStatus.RodGraphicID != -1)
				{
					if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject)
					{
						AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine_RodThumbnail(AnchorPositionList[i], Status[i].BaseStatus.RodGraphicID)));
					}
					else if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg)
					{
						if (status.ThumbObject != null)
						{
							AnchorPositionList[i].AnchorChenge(status.ThumbObject.GetComponent<tk2dSprite>());
							// SetThumbID plays the same role as SetThumbIDs in the reward list: a
							// previous owner position is told its change finished before this
							// position takes the thumbnail.
							if (status.SetThumbID != i && status.SetThumbID != -1) AnchorPositionList[status.SetThumbID].ChengeAnchorFinish();
							status.SetThumbID = i;
						}

					}
					else if (AnchorPositionList[i].ChengeAnchorFlg)
					{
						if (status.ThumbObject != null)
						{
							tk2dSprite spr = status.ThumbObject.GetComponent<tk2dSprite>();
							tk2dSpriteCollectionData collection;
							string spriteName;
							// Placeholder shown while the real rod thumbnail is still loading.
							AbstractManager<RodFactory>.GetInstance().GetDummyItemThumbnail(out collection, out spriteName);
							spr.SetSprite(collection, spriteName);
						}

					}
					//ベースかサブかを設定するよ
					if (Status[i].BaseStatus.SeriesStage == 0)
					{
						// SeriesStage 0 shows the base panel; any other stage shows the sub panel.
						status.RodPanelBaseInfo.gameObject.SetActive(true);
						status.RodPanelSubInfo.gameObject.SetActive(false);
						// The rod frame follows the visible panel so its thumbnail is drawn there.
						status.VariableObject.transform.parent = status.RodPanelBaseInfo.RodThumbAnchor.transform;
						status.VariableObject.transform.localPosition = Vector3.zero;
						status.VariableObject.transform.localScale = Vector3.one;
					}
					else
					{
						status.RodPanelBaseInfo.gameObject.SetActive(false);
						status.RodPanelSubInfo.gameObject.SetActive(true);
						status.VariableObject.transform.parent = status.RodPanelSubInfo.RodThumbAnchor.transform;
						status.VariableObject.transform.localPosition = Vector3.zero;
						status.VariableObject.transform.localScale = Vector3.one;
					}


					// Both transition models get the same rod master id, so tap and hold act on
					// this rod from either panel.
					HomeInnerTransitionModel trans_model = status.TransModel[0];
					trans_model.DownButtonSpecialArguments = new int[] { Status[i].BaseStatus.RodMasterID };
					trans_model.HoldButtonSpecialArguments = new int[] { Status[i].BaseStatus.RodMasterID };

					trans_model = status.TransModel[1];
					trans_model.DownButtonSpecialArguments = new int[] { Status[i].BaseStatus.RodMasterID };
					trans_model.HoldButtonSpecialArguments = new int[] { Status[i].BaseStatus.RodMasterID };
				}

			}

		}
	}

	private void ObjectViewRefresh(RodBoxInfo[] Status, bool ChangeFlg)
	{
		// The selected unit's RodID is read once per refresh; only the rod with a matching
		// RodMasterID shows its equip marker.
		int SelectRodID = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo().RodID;

		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int index = AnchorPositionList[i].AnchorID;
				if (index != -1)
				{
					if (Status[i].BaseStatus.SeriesStage == 0)
					{
						HomeRodPanelBase model = ViewObject[index].RodPanelBaseInfo;
						for (int counter = 0; counter < model.RodNameText.Length; counter++)
						{
							model.RodNameText[counter].text = Status[i].BaseStatus.RodName;
						}
						// The leader skill's name fills SeriesNameText and its description fills
						// SkillInfoText.
						int skillINdex = Status[i].BaseStatus.LeaderSkillID;
						PlayerPassiveSkillParam skill_data = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(skillINdex);
						for (int counter = 0; counter < model.SeriesNameText.Length; counter++)
						{
							model.SeriesNameText[counter].text = skill_data.name;
						}
						for (int counter = 0; counter < model.SkillInfoText.Length; counter++)
						{
							model.SkillInfoText[counter].text = skill_data.desc;
						}

						model.RodPower.text = Status[i].BaseStatus.mgp.ToString();
						// ChangeFlg swaps the panel between its Root1 and Root2 layouts; the
						// rank-up object is hidden here.
						model.Root1.SetActive(!ChangeFlg);
						model.Root2.SetActive(ChangeFlg);
						model.RankUpObject.SetActive(false);
					}
					else
					{
						HomeRodPanelSub model = ViewObject[index].RodPanelSubInfo;
						// This branch only runs for a nonzero SeriesStage, so RankSeriesObject is
						// shown and RankBaseObject is hidden.
						model.RankBaseObject.SetActive(Status[i].BaseStatus.SeriesStage == 0);
						model.RankSeriesObject.SetActive(Status[i].BaseStatus.SeriesStage != 0);
						for (int counter = 0; counter < model.RodNameText.Length; counter++)
						{
							model.RodNameText[counter].text = Status[i].BaseStatus.RodName;
						}
						int skillINdex = Status[i].BaseStatus.LeaderSkillID;
						PlayerPassiveSkillParam skill_data = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(skillINdex);
						for (int counter = 0; counter < model.SeriesNameText.Length; counter++)
						{
							model.SeriesNameText[counter].text = skill_data.name;
						}
						for (int counter = 0; counter < model.SkillInfoText.Length; counter++)
						{
							model.SkillInfoText[counter].text = skill_data.desc;
						}

						model.RankText.text = Status[i].BaseStatus.GetSeriesText();
						model.PowerText.text = Status[i].BaseStatus.mgp.ToString();
						model.Root1.SetActive(!ChangeFlg);
						model.Root2.SetActive(ChangeFlg);
						model.RankUpObject.SetActive(false);
					}
					// Applies the rod's attribute to the frame element through the base class's
					// SetElement.
					this.SetElement(ViewObject[index].RodFrameInfo.FrameElement, Status[i].BaseStatus.RodAttribute);
					ViewObject[index].RodFrameInfo.EquipObject.SetActive(Status[i].BaseStatus.RodMasterID == SelectRodID);
				}
			}
		}
	}
	/// <summary>
	/// Runs the base update first, then rod thumbnails, then panel texts, all over the same
	/// AnchorPositionList and the stored Status.
	/// </summary>
	public override void ActiveUpdate(float minX = 0f, float maxX = 1, float minY = 0f, float maxY = 1)
	{
		//作成オブジェクトの更新処理
		base.ActiveUpdate(minX, maxX, minY, maxY);
		//サムネイル生成
		CreateObjectThumbnail(Status);
		//パネル部の表示更新
		ObjectViewRefresh(Status, ChageInfo);
	}
}
