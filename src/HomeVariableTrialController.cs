/*
 * Builds and refreshes a scrolling list of trial entries. CreateVariableObjects starts a coroutine
 * that stores the trial array. On the first graphic refresh it creates anchors, then waits for
 * InitCreateCoroutine to build one slot per anchor, and only then adds buttons and runs
 * ActiveUpdate. Each slot holds a trial base prefab with an item frame and a monster frame
 * parented under its first icon anchor, both hidden until the refresh picks one from the reward
 * category. ActiveUpdate lets the base work out which anchors are visible and maps list positions
 * to slots through AnchorPositionList. It then sets button arguments and fills texts and
 * thumbnails from the stored array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class HomeVariableTrialController : HomeVariableControllerBase {

	/// <summary>
	/// One entry per slot, added in the same loop and order as ViewObject, so a slot index
	/// (AnchorID) selects both. Created lazily and cleared only by ObjectDelete.
	/// </summary>
	List<TrialBaseModel> BaseModelList;
	/// <summary>
	/// Indexed by list position. ActiveUpdate reads this field, so it has to run after
	/// GraphicRefleshCoroutine has stored the array.
	/// </summary>
	CMergeTrialMasters[] TrialInfoArray;
	public HomeVariableTrialController(HomeVariableModel m,MonoBehaviour CoroutineObj):base(m,CoroutineObj){
		// Anchor visibility is checked against the inner window camera, the same camera later
		// given to each acceptance button.
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}

	public void CreateVariableObjects(CMergeTrialMasters[] TrialInfoArray,bool refresh, Handler Finish)
	{
		if(BaseModelList == null)BaseModelList = new List<TrialBaseModel>();
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(TrialInfoArray,refresh,Finish));
	}

	IEnumerator GraphicRefleshCoroutine(CMergeTrialMasters[] TrialInfoArray,bool GraphicReflesh, Handler Finish){
		// Stored even when GraphicReflesh is false, so the next ActiveUpdate shows the new data on
		// the existing slots without rebuilding them.
		this.TrialInfoArray = TrialInfoArray;
		if(GraphicReflesh){
			SetViewCount(TrialInfoArray.Length);
			// Slots are built only once, while AnchorList is still null. Later graphic refreshes
			// only re-add buttons and reuse the existing slots.
			if(AnchorList == null){
				AnchorCreate(TrialInfoArray.Length,model.PlacementRevers,10);
				bool loop = true;
				// The callback clears loop when InitCreateCoroutine ends. This coroutine yields
				// one frame at a time until then, so AddButtons and the first ActiveUpdate never
				// see a half-filled ViewObject.
				CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate(){
					loop = false;
				}));
				while(loop){
					yield return 0;
				}
				AddButtons();
				// The full 0–1 range on both axes is passed for the first visibility pass.
				ActiveUpdate(0,1,0,1);
			}else{
				AddButtons();
			}
			
		}
		// Finish runs on every path, including when GraphicReflesh is false and nothing was
		// rebuilt.
		Finish();
	}
	
	IEnumerator InitCreateCoroutine(Handler Finish){
		// ViewObject is cleared first so that slot i lines up with AnchorList[i] and
		// BaseModelList[i].
		ViewObject.Clear();
		GameObject TrialBaseObj = null;
		GameObject ItemFrameObj = null;
		GameObject MonsterFrameObj = null;
		GameObject ViewObj = null;
		bool itembaseloop = false;
		bool itemframeloop = false;
		bool frameloop = false;
		PlayerUnitAttackFrameModel MonsterFrameModel = null;
		ItemFrameModel l_FrameModel = null;
		// For each anchor, three factory requests start at once, each clearing its own flag in its
		// callback. The loop below waits until all three are done.
		for(int i=0;i<AnchorList.Count;i++){
			itembaseloop = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(
				HomePartsPfefabsModel.PartsName.TrialBase,
				delegate(GameObject obj) {
					TrialBaseObj = obj;
					itembaseloop = false;
				});
			itemframeloop = true;
			AbstractManager<ItemGraphicFactory>.GetInstance().CreateItemFrame(
				delegate(GameObject obj) {
					ItemFrameObj = obj;
					itemframeloop = false;
				});
			frameloop = true;
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(
				true,
				delegate(GameObject obj) {
					MonsterFrameObj = obj;
					 frameloop = false;
				},
				delegate() {
					// The failure callback also clears frameloop, so a failed monster frame load
					// does not stall the wait loop.
					frameloop = false;
				});
			while(itembaseloop || itemframeloop || frameloop){
				yield return 0;
			}
			ViewObj = new GameObject();
			ViewObj.transform.localPosition = Vector3.zero;
			
			// An empty sprite holder for the reward thumbnail. It is later moved under the monster
			// or item frame when an anchor change hands it over.
			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			ThumbObject.transform.parent = ViewObj.transform;
			TrialBaseModel BaseModel = null;
			if(TrialBaseObj != null){
				BaseModel = TrialBaseObj.GetComponent<TrialBaseModel>();
				TrialBaseObj.transform.parent = ViewObj.transform;
				TrialBaseObj.transform.localPosition = Vector3.zero;
				TrialBaseObj.transform.localScale = Vector3.one;
			}
			if(ItemFrameObj != null){
				// The frame takes the anchor's layer so it is drawn with the rest of the slot.
				ItemFrameObj.ChangeLayer(AnchorList[i].layer);
				ItemFrameObj.transform.parent = BaseModel.IconAnchor[0].transform;
				ItemFrameObj.transform.localPosition = new Vector3(0,0,0);
				ItemFrameObj.transform.localScale = Vector3.one;
				l_FrameModel = ItemFrameObj.GetComponent<ItemFrameModel>();
				// Hidden for now. ObjectViewRefresh shows it or the monster frame depending on the
				// reward category.
				ItemFrameObj.SetActive(false);
			}
			if(MonsterFrameObj != null){
				MonsterFrameObj.ChangeLayer(AnchorList[i].layer);
				MonsterFrameObj.transform.parent = BaseModel.IconAnchor[0].transform;
				MonsterFrameObj.transform.localPosition = new Vector3(0,0,0);
				MonsterFrameObj.transform.localScale = Vector3.one;
				MonsterFrameModel = MonsterFrameObj.GetComponent<PlayerUnitAttackFrameModel>();
				// The monster frame's own tk2dButton is disabled. The only transition set up for
				// the slot is on the acceptance button.
				MonsterFrameObj.GetComponent<tk2dButton>().enabled = false;
				MonsterFrameObj.SetActive(false);
			}
			ViewObj.transform.parent = AnchorList[i].transform;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;
			ViewObj.ChangeLayer(AnchorList[i].layer);
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count-1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count-1].MonsterFrameModel = MonsterFrameModel;
			ViewObject[ViewObject.Count-1].ItemFrameModel = l_FrameModel;
			ViewObject[ViewObject.Count-1].ThumbObject = ThumbObject;
			BaseModelList.Add(BaseModel);
			// Pressing the button plays sound 2 and runs special command 94 without changing state
			// or screen. Hold does nothing. CreateObjectThumbnail fills the arguments for each
			// visible position.
			HomeInnerTransitionModel model = new HomeInnerTransitionModel();
			BaseModel.AcceptanceButton.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			model.Button = BaseModel.AcceptanceButton;
			model.DownStateID = -1;
			model.DownSoundID = 2;
			model.DownType = HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID = 94;
			model.DownButtonSpecialArguments = null;
			model.HoldStateID = -1;
			model.HoldType = HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID = -1;
			model.HoldButtonSpecialArguments = null;
			// The button starts disabled. CreateObjectThumbnail enables it for visible slots, and
			// ObjectViewRefresh hides its GameObject unless the trial's SuccessFlag is 1.
			BaseModel.AcceptanceButton.enabled = false;
			ViewObject[ViewObject.Count-1].TransModel.Add(model);
		}
		Finish();
	}
	
	/// <summary>
	/// For each list position i whose anchor is active and mapped to slot p, the slot's button
	/// receives {i} as its argument and is enabled. For example, position 3 shown in slot 0 makes
	/// the button send {3}.
	/// </summary>
	void CreateObjectThumbnail(CMergeTrialMasters[] TrialInfoArray)
	{
		for(int i=0;i<AnchorPositionList.Count;i++){
			int p = AnchorPositionList[i].AnchorID;
			if(AnchorPositionList[i].GetActive && p != -1){
				VariableObjectStatus View = ViewObject[p];
				View.TransModel[0].DownButtonSpecialArguments = new int[]{i};
				View.TransModel[0].Button.enabled = true;
			}
		}
	}
	/// <summary>
	/// Fills each visible slot from TrialInfoArray[i], where i is the list position and p the slot,
	/// plus the trial master looked up by its ID.
	/// </summary>
	void ObjectViewRefresh(CMergeTrialMasters[] TrialInfoArray)
	{
		for(int i=0;i<AnchorPositionList.Count;i++){
			if(AnchorPositionList[i].GetActive){
				int p = AnchorPositionList[i].AnchorID;
				if(p != -1){
					TrialBaseModel BaseModel = BaseModelList[p];
					CMergeTrialMasters Status = TrialInfoArray[i];
					TrialMasters Master = AbstractManager<TrialDefineManager>.GetInstance().GetTrialMaster(Status.TrialMastersId);
					// Type 1 trials hide the period plate. Other types show the close time in
					// Japanese culture format: year, month and day without padding, the short
					// weekday in brackets, then hour and minutes.
					if(Status.TrialTypeMastersId == 1){
						BaseModel.PeriodPlate.SetActive(false);
					}else{
						BaseModel.PeriodPlate.SetActive(true);
						for(int j=0;j<BaseModel.TrialName.Length;j++){
							BaseModel.TrialName[j].text = Status.CloseDatetime.ToString("yyyy年M月d日(ddd) H:mm",new CultureInfo("ja-JP"));
						}
					}
					for(int j=0;j<BaseModel.TrialDescription.Length;j++){
						BaseModel.TrialDescription[j].text = Master.OrdealContent;
					}
					// The acceptance button and the clear marker appear only when SuccessFlag is
					// 1.
					BaseModel.AcceptanceButton.gameObject.SetActive(Status.SuccessFlag == 1);
					BaseModel.ClearObject.SetActive(Status.SuccessFlag == 1);
					for(int j=0;j<BaseModel.TrialProgressText.Length;j++){
						// Progress reads current/maximum. For example, 3 done out of 10 gives
						// "3/10".
						BaseModel.TrialProgressText[j].text = AbstractManager<TrialDefineManager>.GetInstance().GetNowProgressCount(Master,Status) + "/" + AbstractManager<TrialDefineManager>.GetInstance().GetProgressMaxCount(Master);
					}
					
					// Only the first reward item is shown. Its Value becomes the count written to
					// IconCount below.
					CItemList itemList = Status.ItemList[0];
					bool isMonster = false;
					int graphicID = -1;
					int attribute = 0;
					int count = itemList.Value;
					// Category 5 is handled as a monster, with attribute and graphic taken from
					// the monster status. Any other category takes its graphic from the item
					// definition.
					if(itemList.ItemCategoryTypeMastersId == 5){
						isMonster = true;
						attribute = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(itemList.MastersId).Attribute;
						graphicID = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(itemList.MastersId).GraphicID;
					}else{
						graphicID = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(itemList.ItemCategoryTypeMastersId,itemList.MastersId).GraphicID;
					}
					VariableObjectStatus ViewObj = ViewObject[p];
					if(graphicID != -1){
						// There are three cases. On the first visit, with no loader and no object
						// set, a thumbnail load starts. On an anchor change with no loader
						// running, the existing ThumbObject moves under the right frame and its
						// sprite passes to this anchor. On an anchor change while a load is still
						// running, a dummy placeholder sprite is shown.
						if(AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject){
							if(isMonster){
								ViewObj.MonsterFrameModel.gameObject.SetActive(true);
								ViewObj.ItemFrameModel.gameObject.SetActive(false);
								// The monster attribute indexes the frame and decoration sprite
								// name arrays, so the frame takes that attribute's look.
								ViewObj.MonsterFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(ViewObj.MonsterFrameModel.UnitFrameSpriteNames[attribute]);
								ViewObj.MonsterFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(ViewObj.MonsterFrameModel.UnitDecoSpriteNames[attribute]);
								AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine(AnchorPositionList[i],graphicID)));
							}else{
								ViewObj.MonsterFrameModel.gameObject.SetActive(false);
								ViewObj.ItemFrameModel.gameObject.SetActive(true);
								AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine_Item(AnchorPositionList[i],graphicID)));
							}
						}else if(AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg){
							if(ViewObj.ThumbObject != null){
								if(isMonster){
									ViewObj.MonsterFrameModel.gameObject.SetActive(true);
									ViewObj.ItemFrameModel.gameObject.SetActive(false);
									ViewObj.MonsterFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(ViewObj.MonsterFrameModel.UnitFrameSpriteNames[attribute]);
									ViewObj.MonsterFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(ViewObj.MonsterFrameModel.UnitDecoSpriteNames[attribute]);
									ViewObj.ThumbObject.transform.parent = ViewObj.MonsterFrameModel.MonsterAnchor.transform;
									ViewObj.ThumbObject.transform.localPosition = Vector3.zero;
									ViewObj.ThumbObject.transform.localScale = Vector3.one;
									ViewObj.ThumbObject.ChangeLayer(ViewObj.MonsterFrameModel.MonsterAnchor.layer);
								}else{
									ViewObj.MonsterFrameModel.gameObject.SetActive(false);
									ViewObj.ItemFrameModel.gameObject.SetActive(true);
									ViewObj.ThumbObject.transform.parent = ViewObj.ItemFrameModel.ThumbAnchor.transform;
									ViewObj.ThumbObject.transform.localPosition = Vector3.zero;
									ViewObj.ThumbObject.transform.localScale = Vector3.one;
									ViewObj.ThumbObject.ChangeLayer(ViewObj.ItemFrameModel.ThumbAnchor.layer);
								}
								AnchorPositionList[i].AnchorChenge(ViewObj.ThumbObject.GetComponent<tk2dSprite>());
								// SetThumbID records which list position currently holds this
								// slot's thumbnail. If a different position held it, that
								// position's anchor change is finished before ownership passes to
								// i.
								if(ViewObj.SetThumbID != i && ViewObj.SetThumbID != -1){
									AnchorPositionList[ViewObj.SetThumbID].ChengeAnchorFinish();
								}
								ViewObj.SetThumbID = i;
							}
						}else if(AnchorPositionList[i].ChengeAnchorFlg && ViewObj.ThumbObject != null){
							if(isMonster){
								if(ViewObj.ThumbObject != null){
									ViewObj.MonsterFrameModel.gameObject.SetActive(true);
									ViewObj.ItemFrameModel.gameObject.SetActive(false);
									ViewObj.MonsterFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(ViewObj.MonsterFrameModel.UnitFrameSpriteNames[attribute]);
									ViewObj.MonsterFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(ViewObj.MonsterFrameModel.UnitDecoSpriteNames[attribute]);
									tk2dSprite ThumbnailSprite = ViewObj.ThumbObject.GetComponent<tk2dSprite>();
									MonsterThumbnailGraphicModel model = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
									ThumbnailSprite.SetSprite(model.Collection,model.ThumbnailGraphicName);
								}
							}else{
								if(ViewObj.ThumbObject != null){
									ViewObj.MonsterFrameModel.gameObject.SetActive(false);
									ViewObj.ItemFrameModel.gameObject.SetActive(true);
									tk2dSprite ThumbnailSprite = ViewObj.ThumbObject.GetComponent<tk2dSprite>();
									tk2dSpriteCollectionData Collection;
									string Graphicname;
									AbstractManager<ItemGraphicFactory>.GetInstance().GetDummyItemThumbnail(out Collection, out Graphicname);
									ThumbnailSprite.SetSprite(Collection,Graphicname);
								}
							}
						}
					}
					// The reward count is written on every refresh, even when graphicID is -1 and
					// no thumbnail is set.
					for(int j=0;j<BaseModel.IconCount.Length;j++){
						BaseModel.IconCount[j].text = count.ToString();
					}
				}
			}
		}
	}
	/// <summary>
	/// The order matters: the base first updates which anchors are active and their AnchorID
	/// mapping, then button arguments are set, then contents are filled.
	/// </summary>
	public override void ActiveUpdate (float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		base.ActiveUpdate (minX, maxX, minY, maxY);
		CreateObjectThumbnail(TrialInfoArray);
		ObjectViewRefresh(TrialInfoArray);
	}
	
	/// <summary>
	/// BaseModelList is emptied before the base deletes the objects, so a rebuild starts again at
	/// slot 0.
	/// </summary>
	public override void ObjectDelete ()
	{
		BaseModelList.Clear();
		base.ObjectDelete ();
	}
}
