/*
 * Shows a scrollable grid of monster units to pick from, each cell combining a unit-sale panel, a
 * monster frame and a thumbnail sprite. SetCreateObjects starts a coroutine that stores the status
 * list, box IDs and both flag arrays. On the first graphic refresh it builds the anchors and one
 * pooled view object per anchor, waiting frame by frame until prefab creation finishes.
 * ActiveUpdate then runs the base update, loads or moves thumbnails and rebuilds each visible
 * cell's display flags. Anchor position i reads data index i, while its AnchorID picks which
 * pooled view object is drawn there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class HomeVariableHelperSelController : HomeVariableUnitSubIconsControllerBase
{
	/// <summary>
	/// Per-entry flags parallel to the status list; a true entry ORs extra display bits into that
	/// cell in ObjectViewRefresh.
	/// </summary>
	private bool[] UseFlg;

	/// <summary>
	/// Per-entry flags parallel to the status list; a true entry ORs one more display bit in
	/// ObjectViewRefresh.
	/// </summary>
	private bool[] SelectFlg;

	public HomeVariableHelperSelController(HomeVariableModel m, MonoBehaviour CoroutineObj)
		: base(m, CoroutineObj)
	{
	}

	public override void ObjectDelete()
	{
		base.ObjectDelete();
	}

	public override void Destroy()
	{
		base.Destroy();
	}

	/// <summary>
	/// Returns at once; Finish runs from the coroutine, possibly several frames later, after the
	/// build or refresh is done.
	/// </summary>
	public void SetCreateObjects(MonsterStatusInfo[] StatusInfoList, int[] BoxID, bool[] UseFlg, bool[] SelectFlg, bool GraphicReflesh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(StatusInfoList, BoxID, UseFlg, SelectFlg, GraphicReflesh, Finish));
	}

	private IEnumerator GraphicRefleshCoroutine(MonsterStatusInfo[] StatusInfoList, int[] BoxID, bool[] UseFlg, bool[] SelectFlg, bool GraphicReflesh, Handler Finish)
	{
		MonsterStatusList = StatusInfoList;
		base.BoxID = BoxID;
		this.UseFlg = UseFlg;
		this.SelectFlg = SelectFlg;
		SetGraphicReflash(GraphicReflesh);
		// When GraphicReflesh is false only the stored references change, and Finish is called
		// without touching anchors, buttons or views.
		if (GraphicReflesh)
		{
			SetViewCount(StatusInfoList.Length);
			// A null AnchorList means nothing has been built yet, so views are created here;
			// otherwise only the buttons are added again.
			if (AnchorList == null)
			{
				AnchorCreate(StatusInfoList.Length, model.PlacementRevers, 40);
				// The callback clears loop, and yielding each frame keeps this coroutine paused
				// until InitCreateCoroutine has built every view object.
				bool loop = true;
				CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate
				{
					loop = false;
				}));
				while (loop)
				{
					yield return 0;
				}
				// One false entry per status entry, so EvolutionEnableList matches the data
				// length.
				EvolutionEnableList.Clear();
				for (int i = 0; i < StatusInfoList.Length; i++)
				{
					EvolutionEnableList.Add(item: false);
				}
				AddButtons();
				ActiveUpdate();
			}
			else
			{
				AddButtons();
			}
		}
		Finish();
	}

	/// <summary>
	/// Builds one view object per anchor; each cell waits for two asynchronous factory callbacks
	/// before its parts are assembled.
	/// </summary>
	protected override IEnumerator InitCreateCoroutine(Handler Finish)
	{
		ViewObject.Clear();
		GameObject UnitSaleParts = null;
		GameObject MonsterFrame = null;
		GameObject ViewObj = null;
		bool Creating2 = false;
		bool Creating3 = false;
		PlayerUnitAttackFrameModel MonsterFrameModel = null;
		for (int i = 0; i < AnchorList.Count; i++)
		{
			Creating2 = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts, delegate(GameObject o)
			{
				UnitSaleParts = o;
				Creating2 = false;
			});
			Creating3 = true;
			// Both the success and the failure callback clear Creating3, so a failed frame still
			// lets the wait loop below end.
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, delegate(GameObject o)
			{
				MonsterFrame = o;
				Creating3 = false;
			}, delegate
			{
				Creating3 = false;
			});
			while (Creating2 || Creating3)
			{
				yield return 0;
			}
			ViewObj = new GameObject();
			ViewObj.transform.localPosition = Vector3.zero;
			// Empty sprite holder that the thumbnail step later fills with a loaded or dummy
			// sprite.
			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			ThumbObject.transform.parent = ViewObj.transform;
			HomeUnitBoxPartsModel panel = null;
			if (UnitSaleParts != null)
			{
				panel = UnitSaleParts.GetComponent<HomeUnitBoxPartsModel>();
				UnitSaleParts.transform.parent = ViewObj.transform;
				UnitSaleParts.transform.localPosition = Vector3.zero;
				UnitSaleParts.transform.localScale = Vector3.one;
			}
			if (MonsterFrame != null)
			{
				MonsterFrame.ChangeLayer(AnchorList[i].layer);
				MonsterFrame.transform.parent = ViewObj.transform;
				MonsterFrame.transform.localPosition = new Vector3(0f, 0f, 0f);
				MonsterFrame.transform.localScale = Vector3.one;
				MonsterFrameModel = MonsterFrame.GetComponent<PlayerUnitAttackFrameModel>();
				// The frame's own button and collider are turned off so input goes to the
				// StatusButton added to ViewObj below.
				MonsterFrame.GetComponent<tk2dButton>().enabled = false;
				MonsterFrame.GetComponent<BoxCollider>().enabled = false;
			}
			ViewObj.transform.parent = AnchorList[i].transform;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;
			ViewObj.ChangeLayer(AnchorList[i].layer);
			// The new entry is the last one, so Count - 1 addresses it and ViewObject index
			// matches anchor index.
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count - 1].UnitBoxParts = panel;
			ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;
			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;
			tk2dButton StatusButton = ViewObj.AddComponent<tk2dButton>();
			StatusButton.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			// Stays disabled until CreateObjectThumbnail enables it for an entry that has a
			// graphic.
			StatusButton.enabled = false;
			HomeInnerTransitionModel TransModel = new HomeInnerTransitionModel();
			TransModel = new HomeInnerTransitionModel();
			TransModel.Button = StatusButton;
			TransModel.DownStateID = 0;
			TransModel.DownType = HomeFactory.HomeScreenType.none;
			// Press issues special command 15 and hold issues speDetailMonster; the box ID
			// arguments are filled in per entry by CreateObjectThumbnail.
			TransModel.DownButtonSpecialCommandID = 15;
			TransModel.DownButtonSpecialArguments = null;
			TransModel.DownSoundID = 2;
			TransModel.HoldStateID = 0;
			TransModel.HoldType = HomeFactory.HomeScreenType.none;
			TransModel.HoldButtonSpecialCommandID = (int)ButtonSpecialCmmandID.ID.speDetailMonster;
			TransModel.HoldButtonSpecialArguments = null;
			TransModel.HoldSoundID = 2;
			ViewObject[ViewObject.Count - 1].TransModel.Add(TransModel);
		}
		Finish();
	}

	protected override void CreateObjectThumbnail()
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (!AnchorPositionList[i].GetActive)
			{
				continue;
			}
			int ActiveID = AnchorPositionList[i].AnchorID;
			if (ActiveID == -1)
			{
				continue;
			}
			// Data is read by anchor position i, while the pooled view is picked by ActiveID.
			int GraphicID = MonsterStatusList[i].MonsterGraphicID;
			VariableObjectStatus vObject = ViewObject[ActiveID];
			// Entries with GraphicID -1 are skipped entirely, so their button is neither enabled
			// nor given arguments here.
			if (GraphicID != -1)
			{
				// Three cases: no load started and nothing set starts the first load; a finished
				// load with a pending anchor change moves the sprite; a running load with a change
				// shows a dummy.
				if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject)
				{
					AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine(AnchorPositionList[i], GraphicID)));
				}
				else if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg)
				{
					if (vObject.ThumbObject != null)
					{
						AnchorPositionList[i].AnchorChenge(vObject.ThumbObject.GetComponent<tk2dSprite>());
						// SetThumbID records which data index owns this view's sprite; if the view
						// moves from index 3 to index 7, anchor 3 is told its change is finished
						// and SetThumbID becomes 7. A value of -1 means no owner yet.
						if (vObject.SetThumbID != i && vObject.SetThumbID != -1)
						{
							AnchorPositionList[vObject.SetThumbID].ChengeAnchorFinish();
						}
						vObject.SetThumbID = i;
					}
				}
				else if (AnchorPositionList[i].ChengeAnchorFlg && vObject.ThumbObject != null)
				{
					// A load is still running while the anchor changed, so a dummy thumbnail
					// replaces the stale sprite.
					tk2dSprite thumb = vObject.ThumbObject.GetComponent<tk2dSprite>();
					MonsterThumbnailGraphicModel dummyThumbnailModel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
					thumb.SetSprite(dummyThumbnailModel.Collection, dummyThumbnailModel.ThumbnailGraphicName);
				}
				HomeInnerTransitionModel TrModel = vObject.TransModel[0];
				TrModel.Button.enabled = true;
				// Arguments are rebuilt on every update because a pooled view may now stand for a
				// different box entry.
				TrModel.DownButtonSpecialArguments = new int[1] { BoxID[i] };
				TrModel.HoldButtonSpecialArguments = new int[1] { BoxID[i] };
			}
		}
	}

	protected override void ObjectViewRefresh()
	{
		BoxManager instance = AbstractManager<BoxManager>.GetInstance();
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (!AnchorPositionList[i].GetActive)
			{
				continue;
			}
			int ActiveID = AnchorPositionList[i].AnchorID;
			if (ActiveID == -1)
			{
				continue;
			}
			VariableObjectStatus vObject = ViewObject[ActiveID];
			DisplayItems Items2;
			// Starts from cleared items so no flag set for an earlier entry shown in this reused
			// view carries over.
			ClearDisplayItems(out Items2);
			Items2.AnchorID = ActiveID;
			Items2.MonsterStatus = MonsterStatusList[i];
			Items2.MonsterListIndex = i;
			if (UseFlg[i])
			{
				Items2.DisplayFlag |= 1 | 0x200 | 8;
			}
			if (SelectFlg[i])
			{
				Items2.DisplayFlag |= 524288;
			}
			if (MonsterStatusList[i].IsFavorite)
			{
				Items2.DisplayFlag |= 8192;
			}
			// The && short-circuits, so CheckEvolution is called only when an evolution target ID
			// is set.
			if (MonsterStatusList[i].baseStatus.EvolutionUnitMasterID != 0 && MonsterStatusList[i].CheckEvolution())
			{
				Items2.DisplayFlag |= 65536;
			}
			// At most one sort-attribute branch applies, adding a level string, a stat string, an
			// icon name or a single flag; other attributes add nothing.
			if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Favorite)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetMonsterLevelString(ref Items2, MonsterStatusList[i]);
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GodCase)
			{
				Items2.DisplayFlag |= 16384;
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GetOrder)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetMonsterLevelString(ref Items2, MonsterStatusList[i]);
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Level)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetMonsterLevelString(ref Items2, MonsterStatusList[i]);
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Attribute)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetMonsterLevelString(ref Items2, MonsterStatusList[i]);
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Type)
			{
				Items2.DisplayFlag |= 262144;
				// Tribe1 is used one-based: Tribe1 = 1 reads TribeIconNames[0].
				Items2.IconName = AbstractManager<MonsterDefineManager>.GetInstance().TribeIconNames[MonsterStatusList[i].baseStatus.Tribe1 - 1];
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Style)
			{
				Items2.DisplayFlag |= 262144;
				// AttackType indexes AttackTypeIconNames directly, with no offset.
				Items2.IconName = AbstractManager<MonsterDefineManager>.GetInstance().AttackTypeIconNames[MonsterStatusList[i].baseStatus.AttackType];
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.TotalPlus)
			{
				Items2.DisplayFlag |= 32768;
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.HP)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetDisplayItemsString(ref Items2, MonsterStatusList[i].NowAllHP().ToString());
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.ATK)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetDisplayItemsString(ref Items2, MonsterStatusList[i].NowAllATK().ToString());
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.REC)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetDisplayItemsString(ref Items2, MonsterStatusList[i].NowAllREC().ToString());
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Soul)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetDisplayItemsString(ref Items2, MonsterStatusList[i].NowBOMBPOW().ToString());
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GodPowerLevel)
			{
				Items2.DisplayFlag |= 131072;
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.AbilityCount)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetDisplayItemsString(ref Items2, MonsterStatusList[i].PassiveSkillCount().ToString());
			}
			else if (instance.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Cost)
			{
				Items2.DisplayFlag |= 0x400 | 0x800;
				SetDisplayItemsString(ref Items2, MonsterStatusList[i].baseStatus.Cost.ToString());
			}
			// Applies the accumulated flags, strings and icon to the cell's unit box parts.
			DisplayHomeUnitBoxPartsModelIcon(Items2);
		}
	}

	/// <summary>
	/// The base update runs first; thumbnails are then started or moved before the display flags
	/// are rebuilt.
	/// </summary>
	public override void ActiveUpdate(float minX = 0f, float maxX = 1f, float minY = 0f, float maxY = 1f)
	{
		base.ActiveUpdate(minX, maxX, minY, maxY);
		CreateObjectThumbnail();
		ObjectViewRefresh();
	}
}
