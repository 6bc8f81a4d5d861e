/*
 * Drives an evolution preview screen: for one monster it fills a before-evolution slot, an
 * after-evolution slot and one slot per material with frames, thumbnails and rarity icons, and
 * writes the level, stat, cost and money labels. AddModel wraps each view model, builds its slot
 * models in a fixed order (before, after, then materials) and starts the frame loads. ViewUpdate
 * rereads the monster and refreshes the labels, and when asked it queues a task per slot that
 * waits for that slot's frame before redrawing it. The slot models hold the coroutine handles and
 * created objects that Destroy stops and removes, and the loaders check those handles so they can
 * drop objects that arrive after teardown. All asynchronous work runs on the coroutine host passed
 * to the constructor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeEvolution01ViewController : HomeViewControllerBase {



	/// <summary>
	/// One wrapper per model passed to AddModel, each holding the slot models built for it; Destroy
	/// walks these to stop loads and destroy objects.
	/// </summary>
	private List<HomeEvolution01ViewModelOver> ViewModels;


	/// <summary>
	/// Buttons on slot frames registered with the inner screen manager for the monster info popup;
	/// ObjectDelete empties it.
	/// </summary>
	private List<tk2dButton> MonsterInfoButtons;


	/// <summary>
	/// Starts with both lists empty; nothing is loaded until AddModel is called.
	/// </summary>
	public HomeEvolution01ViewController(PlayerInfoManager.UIStatusParameter type,
	                                      MonoBehaviour CoroutineObj)
		: base(type,CoroutineObj){
		ViewModels = new List<HomeEvolution01ViewModelOver>();
		MonsterInfoButtons = new List<tk2dButton>();
	}

	public override void AddModel(HomeInnerUIStatusValueModel m){
		// The base class registers the model first; the evolution view model is then read from the
		// same GameObject.
		base.AddModel(m);
		HomeEvolution01ViewModel model = m.ValueObject.GetComponent<HomeEvolution01ViewModel>();
		ViewModels.Add(new HomeEvolution01ViewModelOver(model));

		// Builds the slot data from the monster currently chosen in the unit view manager.
		BoxMonsterStatusInfo status = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();

		//情報を取得
		int MonsterID = status.MonsterStatus.baseStatus.EvolutionUnitMasterID;
		// Stays null when EvolutionUnitMasterID is 0, and then the after slot keeps its defaults
		// (GraphicID -1, Attribute 0).
		MonsterStatusInfo EvolutionInfo = null;
		
		// Material slot i reads TargthtIDs[i], so MaterialModels on the view model must not have
		// more than these five entries.
		int[] TargthtIDs = new int[5]{status.MonsterStatus.Targht1AlbumNo,status.MonsterStatus.Targht2AlbumNo,
			status.MonsterStatus.Targht3AlbumNo,status.MonsterStatus.Targht4AlbumNo,status.MonsterStatus.Targht5AlbumNo};
		bool[] TargthtCrush = new bool[5]{status.MonsterStatus.Targht1Crushing,status.MonsterStatus.Targht2Crushing,
			status.MonsterStatus.Targht3Crushing,status.MonsterStatus.Targht4Crushing,status.MonsterStatus.Targht5Crushing};

		//進化データを作成
		if(MonsterID != 0){
			// The evolved form is previewed at level 1, carrying over the current HP, ATK and REC
			// plus values and the active skill level.
			EvolutionInfo = new MonsterStatusInfo(1,status.MonsterStatus.HPPlus,status.MonsterStatus.ATKPlus,
			                                      status.MonsterStatus.RECPlus,status.MonsterStatus.ActiveSkillLevel,MonsterID,null);
		}

		//進化モデルを作成
		List<EvolutionViewMonsterModel> list = ViewModels[ViewModels.Count-1].ViewMonsterModels;
	
		// The current monster's frame is not a button (Trans false).
		list.Add(new EvolutionViewMonsterModel(model.BeforeEvoluionAnchor,false,false));
		list[list.Count-1].PictureBookID = status.MonsterStatus.baseStatus.EvolutionTarghtMosnterAlbumNo1;
		list[list.Count-1].GraphicID = status.MonsterStatus.MonsterGraphicID;
		list[list.Count-1].Rare = status.MonsterStatus.baseStatus.Rare;
		list[list.Count-1].Attribute = status.MonsterStatus.baseStatus.Attribute;

		// The evolved form's frame is a button, and its popup kind is Evolve.
		list.Add(new EvolutionViewMonsterModel(model.AfterEvoluionAnchor,true,true));
		if(EvolutionInfo != null){
			list[list.Count-1].PictureBookID = EvolutionInfo.baseStatus.EvolutionTarghtMosnterAlbumNo1;
			list[list.Count-1].GraphicID = EvolutionInfo.MonsterGraphicID;
			list[list.Count-1].Rare = EvolutionInfo.baseStatus.Rare;
			list[list.Count-1].Attribute = EvolutionInfo.baseStatus.Attribute;
		}

		for(int i=0;i<model.MaterialModels.Length;i++){
			// Material frames are buttons with popup kind Each.
			list.Add(new EvolutionViewMonsterModel(model.MaterialModels[i].Anchor,true,false));
			df_AlbumMonsterStatus Album = AbstractManager<MonsterDefineManager>.GetInstance().GetAlbumInfo(TargthtIDs[i]);
			list[list.Count-1].PictureBookID = Album.AlbumNo;
			list[list.Count-1].GraphicID = Album.GraphicID;
			list[list.Count-1].Rare = Album.Rare;
			list[list.Count-1].Attribute = Album.Attribute;
		}

		//素材のフレームとサムネイルの反映
		for(int i=0;i<list.Count;i++){
			// Frames start loading for every slot, but the callbacks are empty; the redraw happens
			// later in TaskWaitCoroutine once FrameModel is set.
			CreateObject_Frame(list[i],new Handler(()=>{ }));

			// Only the before and after slots (indices 0 and 1) get the rarity sub-icon part.
			if(i < 2)
				SetCreateObject_ThumbNailSubIcon(list[i],new Handler(()=>{ }));
		}
	}

	public override void ObjectDelete(){
		// Only empties the list; the buttons themselves belong to the frame objects.
		if(MonsterInfoButtons != null) MonsterInfoButtons.Clear();
		base.ObjectDelete();
	}

	public override void Destroy(){
		// For each slot, pending frame and thumbnail loads are stopped and their handles cleared
		// first, so callbacks that still arrive see null and destroy what they were given.
		for(int i=0;i<ViewModels.Count;i++){
			for(int j=0;j<ViewModels[i].ViewMonsterModels.Count;j++){
				
				if(ViewModels[i].ViewMonsterModels[j].FrameLoad != null){
					CoroutineObject.StopCoroutine(ViewModels[i].ViewMonsterModels[j].FrameLoad);
					ViewModels[i].ViewMonsterModels[j].FrameLoad = null;
				}
				
				if(ViewModels[i].ViewMonsterModels[j].ThumbnailCreate != null){
					CoroutineObject.StopCoroutine(ViewModels[i].ViewMonsterModels[j].ThumbnailCreate);
					ViewModels[i].ViewMonsterModels[j].ThumbnailCreate = null;
				}
				
				if(ViewModels[i].ViewMonsterModels[j].FrameModel != null){
					// Destroying the frame also removes the thumbnail sprite object, because that
					// object is a child of the frame's MonsterAnchor.
					Object.Destroy(ViewModels[i].ViewMonsterModels[j].FrameModel.gameObject);
					ViewModels[i].ViewMonsterModels[j].FrameModel = null;
				}
				
				if(ViewModels[i].ViewMonsterModels[j].PartsModel != null){
					Object.Destroy(ViewModels[i].ViewMonsterModels[j].PartsModel.gameObject);
					ViewModels[i].ViewMonsterModels[j].PartsModel = null;
				}
			}	
		}
		
		// After this the list is empty, so a later ViewUpdate has no slots to fill.
		ViewModels.Clear();
		
		base.Destroy();
	}

	public override void ViewUpdate(bool GraphicReflesh,Handler Finish){
		// The base update gets a null callback; Finish is called only by the coroutine below, one
		// frame after the labels are written, so it must not be null.
		base.ViewUpdate(GraphicReflesh,null);

		CoroutineObject.StartCoroutine(
			ViewUpdateCoroutine(GraphicReflesh,Finish));
	}
	private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh,Handler Finish){

		//情報を取得
		BoxMonsterStatusInfo Info = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();
		int monsterID = Info.MonsterStatus.baseStatus.EvolutionUnitMasterID;
		MonsterStatusInfo EvolutionInfo = null;
	
		int[] targhtIDs = new int[5]{Info.MonsterStatus.Targht1AlbumNo,Info.MonsterStatus.Targht2AlbumNo,
			Info.MonsterStatus.Targht3AlbumNo,Info.MonsterStatus.Targht4AlbumNo,Info.MonsterStatus.Targht5AlbumNo};
		bool[] targhtCrush = new bool[5]{Info.MonsterStatus.Targht1Crushing,Info.MonsterStatus.Targht2Crushing,
			Info.MonsterStatus.Targht3Crushing,Info.MonsterStatus.Targht4Crushing,Info.MonsterStatus.Targht5Crushing};
		
		//進化データを作成
		if(monsterID != 0){
			EvolutionInfo = new MonsterStatusInfo(1,Info.MonsterStatus.HPPlus,Info.MonsterStatus.ATKPlus,
			                                      Info.MonsterStatus.RECPlus,Info.MonsterStatus.ActiveSkillLevel,monsterID,null);
		}

		//金銭の情報確認
		bool isEnoughMoney = true;
		if(Info.MonsterStatus != null){
			// Enough money means cost not above the balance: cost 5000 with 5000 held passes, with
			// 4999 held it fails.
			isEnoughMoney = (Info.MonsterStatus.baseStatus.EvolutionMoney <= AbstractManager<PlayerInfoManager>.GetInstance().MyMoney);
		}

		//情報を設定
		for(int i=0;i<ViewModels.Count;i++){
			HomeEvolution01ViewModel viewModel = ViewModels[i].Model;

			//素材データ
			ViewModels[i].ViewMonsterModels[0].PictureBookID = Info.MonsterStatus.baseStatus.PictureBookID;
			ViewModels[i].ViewMonsterModels[0].GraphicID = Info.MonsterStatus.MonsterGraphicID;
			ViewModels[i].ViewMonsterModels[0].Rare = Info.MonsterStatus.baseStatus.Rare;
			ViewModels[i].ViewMonsterModels[0].Attribute = Info.MonsterStatus.baseStatus.Attribute;

			if(EvolutionInfo != null){
				ViewModels[i].ViewMonsterModels[1].PictureBookID = EvolutionInfo.baseStatus.PictureBookID;
				ViewModels[i].ViewMonsterModels[1].GraphicID = EvolutionInfo.MonsterGraphicID;
				ViewModels[i].ViewMonsterModels[1].Rare = EvolutionInfo.baseStatus.Rare;
				ViewModels[i].ViewMonsterModels[1].Attribute = EvolutionInfo.baseStatus.Attribute;
			}

			//進化素材
			int vmi = 2;
			for(int j=0;j<viewModel.MaterialModels.Length;j++){
				df_AlbumMonsterStatus almons = AbstractManager<MonsterDefineManager>.GetInstance().GetAlbumInfo(targhtIDs[j]);
				ViewModels[i].ViewMonsterModels[vmi].PictureBookID = almons.AlbumNo;
				ViewModels[i].ViewMonsterModels[vmi].GraphicID = almons.GraphicID;
				ViewModels[i].ViewMonsterModels[vmi].Rare = almons.Rare;
				ViewModels[i].ViewMonsterModels[vmi].Attribute = almons.Attribute;
				vmi++;
			}

			//Max表示。
			viewModel.BeforeLevelMaxObject.SetActive(false);
			viewModel.AfterLevelMaxObject.SetActive(false);
			viewModel.EvolutionOffObject.SetActive(true);
			
			//普通の情報を表示
			for(int j=0;j<viewModel.BeforeLevelText.Length;j++){
				// Below max level the level label gets an inline style prefix; at max it is plain
				// text and BeforeLevelMaxObject is shown further down.
				if(Info.MonsterStatus.Level < Info.MonsterStatus.baseStatus.MaxLevel){
					viewModel.BeforeLevelText[j].inlineStyling = true;	
					viewModel.BeforeLevelText[j].text = "^m02" + Info.MonsterStatus.Level.ToString();
				}else{
					viewModel.BeforeLevelText[j].inlineStyling = false;
					viewModel.BeforeLevelText[j].text = Info.MonsterStatus.Level.ToString();
				}
			}
			for(int j=0;j<viewModel.BeforeHPText.Length;j++)
				viewModel.BeforeHPText[j].text = Info.MonsterStatus.NowAllHP().ToString();
			for(int j=0;j<viewModel.BeforeATKText.Length;j++)
				viewModel.BeforeATKText[j].text = Info.MonsterStatus.NowAllATK().ToString();
			for(int j=0;j<viewModel.BeforeRECText.Length;j++)
				viewModel.BeforeRECText[j].text = Info.MonsterStatus.NowAllREC().ToString();
			for(int j=0;j<viewModel.BeforePowerText.Length;j++)
				viewModel.BeforePowerText[j].text = Info.MonsterStatus.NowBOMBPOW().ToString();
			for(int j=0;j<viewModel.BeforeCost.Length;j++)
				viewModel.BeforeCost[j].text = Info.MonsterStatus.baseStatus.Cost.ToString();

			//進化の情報を表示
			if(EvolutionInfo != null){
				for(int j=0;j<viewModel.AfterLevelText.Length;j++)
					viewModel.AfterLevelText[j].text = EvolutionInfo.Level.ToString();
				for(int j=0;j<viewModel.AfterHPText.Length;j++)
					viewModel.AfterHPText[j].text = EvolutionInfo.NowAllHP().ToString();
				for(int j=0;j<viewModel.AfterATKText.Length;j++)
					viewModel.AfterATKText[j].text = EvolutionInfo.NowAllATK().ToString();
				for(int j=0;j<viewModel.AfterRECText.Length;j++)
					viewModel.AfterRECText[j].text = EvolutionInfo.NowAllREC().ToString();
				for(int j=0;j<viewModel.AfterPowerText.Length;j++)
					viewModel.AfterPowerText[j].text = EvolutionInfo.NowBOMBPOW().ToString();
				for(int j=0;j<viewModel.AfterCost.Length;j++)
					viewModel.AfterCost[j].text = EvolutionInfo.baseStatus.Cost.ToString();
			}

			if(Info.MonsterStatus != null){
				//進化可能か
				if(Info.MonsterStatus.CheckEvolution() && isEnoughMoney){
					viewModel.EvolutionEffectObject.SetActive(true);
					viewModel.EvolutionOffObject.SetActive(false);
				}else{
					viewModel.EvolutionEffectObject.SetActive(false);
				}

				//Max表示
				if(Info.MonsterStatus.Level >= Info.MonsterStatus.baseStatus.MaxLevel){
					viewModel.BeforeLevelMaxObject.SetActive(true);

				}
			}

			//Max表示
			if(EvolutionInfo != null && EvolutionInfo.Level >= EvolutionInfo.baseStatus.MaxLevel){
				viewModel.AfterLevelMaxObject.SetActive(true);
			}
			
			//消費金額
			for(int j=0;j<viewModel.UseMoney.Length;j++)
				viewModel.UseMoney[j].text = Info.MonsterStatus.baseStatus.EvolutionMoney.ToString();

			//所持金
			for(int j=0;j<viewModel.MyMoney.Length;j++){
				// When money is short, only the first MyMoney label gets the style prefix; every
				// other label gets plain text with styling turned off.
				if(j == 0 && !isEnoughMoney){
					viewModel.MyMoney[j].inlineStyling = true;
					viewModel.MyMoney[j].text = "^m02" + AbstractManager<PlayerInfoManager>.GetInstance().MyMoney.ToString();
				}else{
					if(viewModel.MyMoney[j].inlineStyling){
						viewModel.MyMoney[j].inlineStyling = false;
					}
					viewModel.MyMoney[j].text = AbstractManager<PlayerInfoManager>.GetInstance().MyMoney.ToString();
				}
			}

			//素材の素材未取得フラグ
			//sp-745 仕様変更対応
			//非活性時にBoxColliderを非アクティブにしているので素材スライドを行うことはできない
			for(int j=0;j<viewModel.MaterialModels.Length;j++){
				// The index check keeps material labels past the five target slots from reading
				// outside targhtCrush.
				if(j < targhtIDs.Length){
					viewModel.MaterialModels[j].NoknockDown.SetActive(targhtCrush[j]);
				}
			}


			//素材のフレームとサムネイルの反映
			if(GraphicReflesh){
				for(int j=0;j<ViewModels[i].ViewMonsterModels.Count;j++){
					UpdateTask(ViewModels[i].ViewMonsterModels[j]);
				}
			}
		}

		// Yields one frame before calling Finish, so the callback always runs after this frame.
		yield return 0;

		Finish();
		yield break;
	}

	private void UpdateTask(EvolutionViewMonsterModel Model){
		// At most one update task runs per slot; a second request while one is pending is dropped.
		if(Model.UpdateTask == null){
			bool finished = false;
			Model.UpdateTask = 
				CoroutineObject.StartCoroutine(
					TaskWaitCoroutine(Model,new Handler(()=>{	
						finished = true;
						Model.UpdateTask = null;
					}))
				);
			// If the coroutine finishes before StartCoroutine returns, the callback clears
			// UpdateTask before the handle is assigned, so the handle is cleared again here.
			if(finished) Model.UpdateTask = null;
		}
	}
	private IEnumerator TaskWaitCoroutine(EvolutionViewMonsterModel Model,Handler Finish){
		// Polls once per frame until CreateObject_FrameCoroutine has set FrameModel; with no frame
		// loaded this never ends.
		while(Model.FrameModel == null){
			yield return 0;
		}

		// The frame is redrawn first because the thumbnail is placed under the frame's
		// MonsterAnchor.
		FrameUpdate(Model);
		ThumbNailSubIconUpdate(Model);
		CreateObject_Thumbnail(Model);

		Finish();
		yield break;
	}

	private void CreateObject_Frame(EvolutionViewMonsterModel Model,Handler Finish){
		// A slot gets at most one frame load; FrameLoad is not cleared when loading ends, so later
		// calls start nothing new for that slot.
		if(Model.FrameLoad == null){
			Model.FrameLoad = CoroutineObject.StartCoroutine(
				CreateObject_FrameCoroutine(Model,Finish));
		}
	}
	private IEnumerator CreateObject_FrameCoroutine(EvolutionViewMonsterModel Model,Handler Finish){

		// returnflg turns true once the coroutine has yielded, which separates a callback made
		// inside CreatePlayerFrame from one made later.
		bool returnflg = false;
		bool loop = true;

		GameObject obj = null;
		AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,
		                                                                new HandlerObject((GameObject b)=>{
			// The object is kept if the load is still active or the callback came before the first
			// yield; once Destroy has cleared FrameLoad, a late object is destroyed here instead
			// of being attached to a torn-down view.
			if(Model.FrameLoad != null || !returnflg){
				obj = b;
				loop = false;
			}else{
				Object.Destroy(b);
				b = null;
				loop = false;
			}
			
		}),
		                                                                new Handler(()=>{
			// The other callback ends the wait with no object, so obj stays null and the slot gets
			// no frame.
			loop = false;
		}));
		
		while(loop){
			returnflg = true;
			yield return 0;
		}

		if(obj != null){
			//オブジェクトの設定
			obj.transform.parent = Model.Anchor.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.ChangeLayer(Model.Anchor.layer);
			
			// Setting FrameModel here is what releases TaskWaitCoroutine's wait for this slot.
			Model.SetFrame(obj.GetComponent<PlayerUnitAttackFrameModel>());

			//モンスターIDが不正でない限り、フレームの反映と押せるかどうかの反映
			//不正な場合はフレームを隠す
			if(Model.GraphicID != 999999){
				// Attribute indexes the sprite name arrays, so it must lie inside both; GraphicID
				// 999999 skips this and hides the frame instead.
				Model.FrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(Model.FrameModel.UnitDecoSpriteNames[Model.Attribute]);
				Model.FrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(Model.FrameModel.UnitFrameSpriteNames[Model.Attribute]);
			
				if(Model.Trans){
					// The popup kind is Each for material slots and Evolve for the after slot.
					int kind = (int)Consts.UserMonster.PopupInfoKindType.Each;
					
					if(Model.Evolution){
						kind = (int)Consts.UserMonster.PopupInfoKindType.Evolve;
					}
					
					//ボタン通知
					MonsterInfoButtons.Add(obj.GetComponent<tk2dButton>());
					// Press and hold both send special command 100 with the slot's picture book ID
					// and popup kind, and no state or screen change.
					HomeInnerTransitionModel transmodel = new HomeInnerTransitionModel();
					transmodel.Button = MonsterInfoButtons[MonsterInfoButtons.Count-1];
					transmodel.DownStateID = (int)HomeFactory.HomeState.none;
					transmodel.DownType = HomeFactory.HomeScreenType.none;
					transmodel.DownButtonSpecialCommandID = 100;
					transmodel.DownButtonSpecialArguments = new int[]{Model.PictureBookID,kind};
					transmodel.HoldStateID = (int)HomeFactory.HomeState.none;
					transmodel.HoldType = HomeFactory.HomeScreenType.none;
					transmodel.HoldButtonSpecialCommandID = 100;
					transmodel.HoldButtonSpecialArguments = new int[]{Model.PictureBookID,kind};
					AbstractManager<HomeInnerScreenManager>.GetInstance().Event
						.InnerTransitionButtonEvent(transmodel);
				}else{
					// Frames that are not buttons lose both the button and its collider so they
					// take no touches.
					obj.GetComponent<tk2dButton>().enabled = false;
					obj.GetComponent<BoxCollider>().enabled = false;
				}
			}else{
				Model.FrameModel.gameObject.SetActive(false);
			}
		}
	}
	private void FrameUpdate(EvolutionViewMonsterModel Model){
		// Repeats the sprite and button setup from CreateObject_FrameCoroutine on an already
		// loaded frame, using the slot's current data.
		if(Model.GraphicID != 999999){
			Model.FrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(Model.FrameModel.UnitDecoSpriteNames[Model.Attribute]);
			Model.FrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(Model.FrameModel.UnitFrameSpriteNames[Model.Attribute]);
			
			if(Model.Trans){
				int kind = (int)Consts.UserMonster.PopupInfoKindType.Each;
				
				if(Model.Evolution){
					kind = (int)Consts.UserMonster.PopupInfoKindType.Evolve;
				}
				
				//ボタン通知
				MonsterInfoButtons.Add(
					Model.FrameModel.gameObject.GetComponent<tk2dButton>());
				HomeInnerTransitionModel transmodel = new HomeInnerTransitionModel();
				transmodel.Button = MonsterInfoButtons[MonsterInfoButtons.Count-1];
				transmodel.DownStateID = (int)HomeFactory.HomeState.none;
				transmodel.DownType = HomeFactory.HomeScreenType.none;
				transmodel.DownButtonSpecialCommandID = 100;
				transmodel.DownButtonSpecialArguments = new int[]{Model.PictureBookID,kind};
				transmodel.HoldStateID = (int)HomeFactory.HomeState.none;
				transmodel.HoldType = HomeFactory.HomeScreenType.none;
				transmodel.HoldButtonSpecialCommandID = 100;
				transmodel.HoldButtonSpecialArguments = new int[]{Model.PictureBookID,kind};
				AbstractManager<HomeInnerScreenManager>.GetInstance().Event
					.InnerTransitionButtonEvent(transmodel);
			}else{
				Model.FrameModel.gameObject.GetComponent<tk2dButton>().enabled = false;
				Model.FrameModel.gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		}else{
			Model.FrameModel.gameObject.SetActive(false);
		}
	}

	private void CreateObject_Thumbnail(EvolutionViewMonsterModel Model){
		// If a thumbnail load is still running for this slot, the call is dropped.
		if(Model.ThumbnailCreate == null){
			bool finished = false;
			Model.ThumbnailCreate = CoroutineObject.StartCoroutine(
				CreateObject_ThumbnailCoroutine(Model,new Handler(()=>{
					finished = true;
					Model.ThumbnailCreate = null;
				})));
			// Same reset as in UpdateTask: a callback made before StartCoroutine returns would
			// otherwise be overwritten by the returned handle.
			if(finished) Model.ThumbnailCreate = null;
		}
	}
	private IEnumerator CreateObject_ThumbnailCoroutine(EvolutionViewMonsterModel Model,Handler Finish){
		
		bool returnflg = false;
		
		// FrameModel must already be set, since the sprite is placed under its MonsterAnchor.
		tk2dSprite sprite;
		
		//リソースの待ち時間短縮のためにダミーを表示しておく、すでに表示しているならObjectからスプライトを取得
		if(Model.SpriteObject == null){
			GameObject obj = new GameObject();
			sprite = obj.AddComponent<tk2dSprite>();
			obj.transform.parent = Model.FrameModel.MonsterAnchor.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.ChangeLayer(Model.FrameModel.MonsterAnchor.layer);
			
			MonsterThumbnailGraphicModel dummy = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
			sprite.SetSprite(dummy.Collection,dummy.ThumbnailGraphicName);
			Model.SpriteObject = obj;
		}else{
			sprite = Model.SpriteObject.GetComponent<tk2dSprite>();
		}
		
		//サムネイルの作成
		GameObject obj1 = null;


		bool loop = true;

		AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(
			Model.GraphicID,null,new HandlerObject((GameObject a) => {
				// Kept if the load is still active or the callback came before the first yield; a
				// late object after Destroy cleared ThumbnailCreate is destroyed.
				if(Model.ThumbnailCreate != null || !returnflg){
					obj1 = a;
					loop = false;
				}else{
					Object.Destroy(a);
					a = null;
					loop = false;
				}
		}));
	
		while(loop){
			returnflg = true;
			yield return 0;
		}

		// Only the loaded sprite's collection and ID are copied onto the persistent sprite, and
		// the loaded object is then destroyed.
		if(obj1 != null){
			tk2dSprite mainsprite = obj1.GetComponent<tk2dSprite>(); 
			sprite.SetSprite(mainsprite.Collection,mainsprite.spriteId);
			Object.Destroy(obj1);
			obj1 = null;
		}

		Finish();
		yield break;
	}



	/// <summary>
	/// Starts a standalone thumbnail-plus-frame build under the given anchor; it uses no slot
	/// model.
	/// </summary>
	public void SetCreateObject_ThumbNail(GameObject Anchors,int AlbumNo,int ID,int Attribute,bool Trans,bool evol,bool GraphicReflesh,Handler Finish){
		CoroutineObject.StartCoroutine(
			CreateObject_ThumbNail(AlbumNo,ID,Attribute,Anchors,Trans,evol,GraphicReflesh,Finish));
	}
	/// <summary>
	/// Without GraphicReflesh nothing is created and Finish is called at once.
	/// </summary>
	private IEnumerator CreateObject_ThumbNail(int AlbumNo,int ID,int Attribute,GameObject Anchor,bool Trans,bool evol,bool GraphicReflesh,Handler Finish){

		GameObject obj1 = null;
		GameObject obj2 = null;

		bool loop1 = true;
		bool loop2 = false;

		//情報を更新するかどうか
		if(GraphicReflesh){
			//レアリティ、属性、サムネイル、フレームの描画（こうしないと周りのフレームが重くなる）
			AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(ID,null,
			                                                                                             new HandlerObject((GameObject a)=>{
				obj1 = a;
				loop1 = false;
			}));
			
			while(loop1){
				yield return 0;
			}
			
			// loop2 is set just before the request so the wait below covers only the frame load.
			loop2 = true;
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,
			                                                                new HandlerObject((GameObject b)=>{
				obj2 = b;
				loop2 = false;
			}),
			                                                                new Handler(()=>{
				//タイムアウトになった際の処理
				loop2 = false;
			}));
			while(loop2){
				yield return 0;
			}
			
			if(obj1 != null){
				// A new holder under the anchor gets copies of both loaded objects, and the loaded
				// originals are destroyed afterwards.
				GameObject addObj = new GameObject();
				addObj.transform.parent = Anchor.transform;
				addObj.transform.localPosition = Vector3.zero;
				addObj.transform.localScale = Vector3.one;
				addObj.layer = Anchor.layer;
				
				GameObject addobj1 = GameObject.Instantiate(obj1) as GameObject;
				addobj1.transform.parent = addObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;
				
				// With no frame the thumbnail copy stays directly under the holder, with no
				// decoration and no button.
				if(obj2 != null){
					GameObject addobj2 = GameObject.Instantiate(obj2) as GameObject;
					addobj2.transform.parent = addObj.transform;
					addobj2.transform.localPosition = new Vector3(0,0, 0);
					addobj2.transform.localScale = Vector3.one;
					addobj2.ChangeLayer(Anchor.layer);
					
					PlayerUnitAttackFrameModel elementModel = addobj2.GetComponent<PlayerUnitAttackFrameModel>();
					elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
					elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);
					// The thumbnail copy is moved into the frame's MonsterAnchor so it sits inside
					// the frame.
					addobj1.transform.parent = elementModel.MonsterAnchor.transform;
					addobj1.transform.localPosition = Vector3.zero;
					addobj1.transform.localScale = Vector3.one;
					
					if(Trans){
						// The popup kind is Evolve when evol is set and Each otherwise, sent for
						// both press and hold with command 100.
						int kind = (int)Consts.UserMonster.PopupInfoKindType.Each;
						
						if(evol){
							kind = (int)Consts.UserMonster.PopupInfoKindType.Evolve;
						}
						
						//ボタン通知
						MonsterInfoButtons.Add(
							addobj2.GetComponent<tk2dButton>());
						HomeInnerTransitionModel transmodel = new HomeInnerTransitionModel();
						transmodel.Button = MonsterInfoButtons[MonsterInfoButtons.Count-1];
						transmodel.DownStateID = (int)HomeFactory.HomeState.none;
						transmodel.DownType = HomeFactory.HomeScreenType.none;
						transmodel.DownButtonSpecialCommandID = 100;
						transmodel.DownButtonSpecialArguments = new int[]{AlbumNo,kind};
						transmodel.HoldStateID = (int)HomeFactory.HomeState.none;
						transmodel.HoldType = HomeFactory.HomeScreenType.none;
						transmodel.HoldButtonSpecialCommandID = 100;
						transmodel.HoldButtonSpecialArguments = new int[]{AlbumNo,kind};
						AbstractManager<HomeInnerScreenManager>.GetInstance().Event
							.InnerTransitionButtonEvent(transmodel);
					}else{
						// Frames that are not buttons lose both the button and its collider.
						addobj2.GetComponent<tk2dButton>().enabled = false;
						addobj2.GetComponent<BoxCollider>().enabled = false;
					}
				}
				
				ala.Add(addObj);
				
				Object.Destroy(obj1);
				
				if(obj2 != null)
					Object.Destroy(obj2);
			}
		}

		Finish();
		yield break;
	}



	/// <summary>
	/// Loads the rarity sub-icon part onto a slot's anchor; in this class it is called only for the
	/// before and after slots.
	/// </summary>
	public void SetCreateObject_ThumbNailSubIcon(EvolutionViewMonsterModel Model,Handler Finish){
		CoroutineObject.StartCoroutine(
			CreateObject_ThumbNailSubIcon(Model,Finish));
	}
	private IEnumerator CreateObject_ThumbNailSubIcon(EvolutionViewMonsterModel Model,Handler Finish){

		GameObject obj = null;

		bool loop = false;

		loop = true;
		AbstractManager<HomeFactory>.GetInstance().
			CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts,
			                       new HandlerObject((GameObject a)=>{
			obj = a;
			loop = false;
			
		}));
		
		// Waits each frame for the part callback; no failure callback is passed, so the wait lasts
		// until the part arrives.
		while(loop){
			yield return 0;
		}
		
		if(obj != null){
			//オブジェクトの設定
			obj.transform.parent = Model.Anchor.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.ChangeLayer(Model.Anchor.layer);

			// Storing PartsModel lets ThumbNailSubIconUpdate draw the rarity and lets Destroy
			// remove the part.
			Model.PartsModel = obj.GetComponent<HomeUnitBoxPartsModel>();
		}

		Finish();
		yield break;
	}

	private void ThumbNailSubIconUpdate(EvolutionViewMonsterModel Model){
		// Slots without a loaded part, such as the material slots, are skipped.
		HomeUnitBoxPartsModel PartsModel = Model.PartsModel;
		
		if(PartsModel != null){
			// Everything on the part is hidden except the rarity row.
			PartsModel.HideAllGameObjects();
			//レアの更新
			PartsModel.RareRoot.SetActive(true);
			for(int j=0;j<PartsModel.RareObjects.Length;j++){
				// Rare is 1-based: Rare 3 shows only RareObjects[2]; a Rare of 0 or above the
				// array length shows none.
				if(j == Model.Rare-1)
					PartsModel.RareObjects[j].SetActive(true);
				else
					PartsModel.RareObjects[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Pairs one evolution view model with its slot models, in the order AddModel builds them.
	/// </summary>
	private class HomeEvolution01ViewModelOver{
		public HomeEvolution01ViewModel Model;
		public List<EvolutionViewMonsterModel> ViewMonsterModels;
		
		public HomeEvolution01ViewModelOver(HomeEvolution01ViewModel Model){
			this.Model = Model;
			this.ViewMonsterModels = new List<EvolutionViewMonsterModel>();
		}
	}

	/// <summary>
	/// One monster slot: its anchor, display data, the loaded frame, parts and sprite objects, and
	/// the handles of the coroutines loading them.
	/// </summary>
	public class EvolutionViewMonsterModel{
		public GameObject Anchor;
		//フレーム押せるかどうか
		public bool Trans;
		public bool Evolution;
		public int PictureBookID;
		public int GraphicID;
		public int Attribute;
		public int Rare;

		public PlayerUnitAttackFrameModel FrameModel;
		/// <summary>
		/// Set while a frame load exists and cleared by Destroy; the frame callback checks it to
		/// tell whether the slot still wants the object.
		/// </summary>
		public Coroutine FrameLoad;
		
		/// <summary>
		/// Cleared by the thumbnail callback or by Destroy; a late thumbnail is discarded when it
		/// is null.
		/// </summary>
		public Coroutine ThumbnailCreate;
		/// <summary>
		/// The sprite object under the frame that shows the thumbnail, first the dummy and then the
		/// real graphic.
		/// </summary>
		public GameObject SpriteObject;

		public HomeUnitBoxPartsModel PartsModel;

		/// <summary>
		/// Handle of the pending TaskWaitCoroutine; non-null means a redraw is already queued.
		/// </summary>
		public Coroutine UpdateTask;

		public EvolutionViewMonsterModel(GameObject Anchor,bool Trans,bool Evolution){
			this.Anchor = Anchor;
			this.Trans = Trans;
			this.Evolution = Evolution;

			FrameModel = null;
			FrameLoad = null;
			ThumbnailCreate = null;
			PictureBookID = 0;
			// GraphicID starts at -1 and Attribute at 0, and Rare keeps the language default of 0,
			// so a slot with no data shows no rarity icon.
			GraphicID = -1;
			Attribute = 0;
			SpriteObject = null;

			UpdateTask = null;
		}

		/// <summary>
		/// Rare is not set here and keeps its current value.
		/// </summary>
		public void SetInfo(int PictureID,int GraphicID,int Attribute){
			this.PictureBookID = PictureID;
			this.GraphicID = GraphicID;
			this.Attribute = Attribute;
		}

		public void SetFrame(PlayerUnitAttackFrameModel frame){
			this.FrameModel = frame;
		}
	}
}
