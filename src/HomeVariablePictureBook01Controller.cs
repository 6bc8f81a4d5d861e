/*
 * Shows a scrolling grid of picture book entries from parallel ID, Attribute, AlbumNum and HideFlg
 * arrays. Each entry is a monster frame holding a thumbnail sprite, plus a unit box parts overlay.
 * SetCreateObjects stores the arrays and, on the first graphic refresh, creates anchors, waits for
 * InitCreateCoroutine to build one entry per anchor, adds buttons and runs ActiveUpdate.
 * ActiveUpdate lets the base class update visibility, then CreateObjectThumbnail loads or swaps
 * thumbnails and arms buttons with album IDs. ObjectViewRefresh then sets overlay visibility,
 * number text and attribute frame sprites. Each array is read at every active position index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeVariablePictureBook01Controller : HomeVariableControllerBase
{
	private List<tk2dButton> MonsterInfoButtons;
	/// <summary>
	/// Stored by GraphicRefleshCoroutine on every call, including data-only refreshes, and read by
	/// ActiveUpdate.
	/// </summary>
	private int[] ID;
	private int[] Attribute;
	private int[] AlbumNum;
	private bool[] HideFlg;

	public HomeVariablePictureBook01Controller(HomeVariableModel m, MonoBehaviour CoroutineObj)
		: base(m, CoroutineObj)
	{
		MonsterInfoButtons = new List<tk2dButton>();
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}

	public override void ObjectDelete()
	{
		if (MonsterInfoButtons != null)
		{
			MonsterInfoButtons.Clear();
		}
		base.ObjectDelete();
	}

	public void SetCreateObjects(int[] ID, int[] Attribute, int[] AlbumNum, bool[] HideFlg, bool GraphicReflesh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(ID, Attribute, AlbumNum, HideFlg, GraphicReflesh, Finish));
	}

	private IEnumerator GraphicRefleshCoroutine(int[] ID, int[] Attribute, int[] AlbumNum, bool[] HideFlg, bool GraphicReflesh, Handler Finish)
	{
		this.ID = ID;
		this.Attribute = Attribute;
		this.AlbumNum = AlbumNum;
		this.HideFlg = HideFlg;
		// SetViewCount runs on every call, before the GraphicReflesh check.
		SetViewCount(ID.Length);
		if (GraphicReflesh)
		{
			if (AnchorList == null)
			{
				AnchorCreate(ID.Length, model.PlacementRevers, 40);
				bool loop = true;
				CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate
				{
					loop = false;
				}));
				while (loop)
				{
					yield return 0;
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

	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		ViewObject.Clear();
		GameObject obj2 = null;
		GameObject obj3 = null;
		GameObject ViewObj = null;
		bool loop2 = false;
		bool loop3 = false;
		HomeUnitBoxPartsModel PartsModel = null;
		PlayerUnitAttackFrameModel MonsterFrameModel = null;
		int i = 0;
		while (i < AnchorList.Count)
		{
			loop2 = true;
			// Frame and parts requests are issued together and awaited together; the frame's
			// failure callback also clears loop2 so a missing frame does not stall the loop.
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, delegate(GameObject b)
			{
				obj2 = b;
				loop2 = false;
			}, delegate
			{
				loop2 = false;
			});
			loop3 = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts, delegate(GameObject b)
			{
				obj3 = b;
				loop3 = false;
			});
			while (loop2 || loop3)
			{
				yield return 0;
			}
			ViewObj = new GameObject();
			// A bare tk2dSprite object holds the thumbnail; it starts under the wrapper, moves
			// under the frame's MonsterAnchor when a frame exists, and CreateObjectThumbnail later
			// sets its sprite.
			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			ThumbObject.transform.parent = ViewObj.transform;
			ViewObj.transform.localPosition = Vector3.zero;
			if (obj3 != null)
			{
				obj3.ChangeLayer(AnchorList[i].layer);
				obj3.transform.parent = ViewObj.transform;
				obj3.transform.localPosition = new Vector3(0f, 0f, 0f);
				obj3.transform.localScale = Vector3.one;
				PartsModel = obj3.GetComponent<HomeUnitBoxPartsModel>();
			}
			if (obj2 != null)
			{
				obj2.ChangeLayer(AnchorList[i].layer);
				obj2.transform.parent = ViewObj.transform;
				obj2.transform.localPosition = new Vector3(0f, 0f, 0f);
				obj2.transform.localScale = Vector3.one;
				MonsterFrameModel = obj2.GetComponent<PlayerUnitAttackFrameModel>();
				ThumbObject.transform.parent = MonsterFrameModel.MonsterAnchor.transform;
				// The frame's button and collider are disabled so that taps reach the wrapper's
				// button created below.
				obj2.GetComponent<tk2dButton>().enabled = false;
				obj2.GetComponent<BoxCollider>().enabled = false;
			}
			ViewObj.transform.parent = AnchorList[i].transform;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;
			ViewObj.ChangeLayer(AnchorList[i].layer);
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count - 1].UnitBoxParts = PartsModel;
			ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;
			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;
			// The wrapper's button drives both the down and the hold transitions with the same
			// special command and stays disabled until CreateObjectThumbnail sees a real ID.
			tk2dButton Button = ViewObj.AddComponent<tk2dButton>();
			ViewObj.AddComponent<BoxCollider>();
			Button.enabled = false;
			HomeInnerTransitionModel model = new HomeInnerTransitionModel();
			model.Button = Button;
			model.DownStateID = 0;
			model.DownType = HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID = 100;
			model.DownButtonSpecialArguments = null;
			model.HoldStateID = 0;
			model.HoldType = HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID = 100;
			model.HoldButtonSpecialArguments = null;
			ViewObject[ViewObject.Count - 1].TransModel.Add(model);
			int num = i + 1;
			i = num;
		}
		Finish();
	}

	private void CreateObjectThumbnail(int[] ID, int[] AlbumID)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (!AnchorPositionList[i].GetActive)
			{
				continue;
			}
			int anchorID = AnchorPositionList[i].AnchorID;
			VariableObjectStatus variableObjectStatus = ViewObject[anchorID];
			// An ID of -1 marks an empty slot, whose button is disabled instead.
			if (ID[i] != -1)
			{
				// There are three cases. With no load running and nothing set, a load starts. With
				// no load running and a pending anchor change, the existing sprite is reused. With
				// a load still running and a pending change, the dummy thumbnail is shown
				// meanwhile.
				if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject)
				{
					AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine(AnchorPositionList[i], ID[i])));
				}
				else if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg)
				{
					if (variableObjectStatus.ThumbObject != null)
					{
						AnchorPositionList[i].AnchorChenge(variableObjectStatus.ThumbObject.GetComponent<tk2dSprite>());
						// SetThumbID records which position last received this sprite, -1 meaning
						// none. If the entry moves from position 2 to 5, position 2's anchor
						// change is finished and SetThumbID becomes 5.
						if (variableObjectStatus.SetThumbID != i && variableObjectStatus.SetThumbID != -1)
						{
							AnchorPositionList[variableObjectStatus.SetThumbID].ChengeAnchorFinish();
						}
						variableObjectStatus.SetThumbID = i;
					}
				}
				else if (AnchorPositionList[i].ChengeAnchorFlg && variableObjectStatus.ThumbObject != null)
				{
					tk2dSprite component = variableObjectStatus.ThumbObject.GetComponent<tk2dSprite>();
					MonsterThumbnailGraphicModel dummyThumbnailModel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
					component.SetSprite(dummyThumbnailModel.Collection, dummyThumbnailModel.ThumbnailGraphicName);
					AnchorPositionList[i].ViewReflashFinish();
				}
				// Arguments are rewritten only when the anchor reports ChengeViewReflash; down and
				// hold both receive this position's album ID.
				if (AnchorPositionList[i].ChengeViewReflash)
				{
					variableObjectStatus.VariableObject.GetComponent<tk2dButton>().enabled = true;
					HomeInnerTransitionModel homeInnerTransitionModel = variableObjectStatus.TransModel[0];
					homeInnerTransitionModel.DownButtonSpecialArguments = new int[1] { AlbumID[i] };
					homeInnerTransitionModel.HoldButtonSpecialArguments = new int[1] { AlbumID[i] };
				}
			}
			else
			{
				variableObjectStatus.VariableObject.GetComponent<tk2dButton>().enabled = false;
			}
		}
	}

	private void ObjectViewRefresh(int[] AlbumNum, bool[] HideFlg)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int anchorID = AnchorPositionList[i].AnchorID;
				// Only positions that have a panel and carry the refresh flag are redrawn, and
				// each one ends with ViewReflashFinish.
				if (anchorID != -1 && AnchorPositionList[i].ChengeViewReflash)
				{
					HomeUnitBoxPartsModel unitBoxParts = ViewObject[anchorID].UnitBoxParts;
					// Every overlay element is first reset, leaving only the level object shown,
					// so nothing carries over from the entry this panel showed before.
					unitBoxParts.Team.SetActive(false);
					unitBoxParts.ExemptObject.SetActive(false);
					unitBoxParts.FavoriteObject.SetActive(false);
					unitBoxParts.FavoriteIcon.SetActive(false);
					unitBoxParts.CostOver.SetActive(false);
					unitBoxParts.SaleObject.SetActive(false);
					unitBoxParts.HideShadow1.SetActive(false);
					unitBoxParts.HideShadow2.SetActive(false);
					unitBoxParts.LevelObject.SetActive(true);
					unitBoxParts.SelectEffectObject.SetActive(false);
					// Hidden entries get both shadow overlays back on top of the reset state.
					if (HideFlg[i])
					{
						unitBoxParts.HideShadow1.SetActive(true);
						unitBoxParts.HideShadow2.SetActive(true);
					}
					for (int j = 0; j < unitBoxParts.LevelCount.Length; j++)
					{
						// AlbumNum 12 writes No.12 into every level text.
						unitBoxParts.LevelCount[j].text = "No." + AlbumNum[i];
					}
					PlayerUnitAttackFrameModel monsterFrameModel = ViewObject[anchorID].MonsterFrameModel;
					// Attribute is read from the field, not a parameter, and indexes both frame
					// and deco sprite name arrays.
					monsterFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(monsterFrameModel.UnitFrameSpriteNames[Attribute[i]]);
					monsterFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(monsterFrameModel.UnitDecoSpriteNames[Attribute[i]]);
					AnchorPositionList[i].ViewReflashFinish();
				}
			}
		}
	}

	public override void ActiveUpdate(float minX = 0f, float maxX = 1f, float minY = 0f, float maxY = 1f)
	{
		// The base update runs first so positions and AnchorIDs are current; thumbnails are
		// handled before the overlay refresh, which also calls ViewReflashFinish.
		base.ActiveUpdate(minX, maxX, minY, maxY);
		CreateObjectThumbnail(ID, AlbumNum);
		ObjectViewRefresh(AlbumNum, HideFlg);
	}
}
