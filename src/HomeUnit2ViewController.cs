/*
 * Fills a unit detail screen's view models with the status of the monster that UnitViewManager
 * currently points at, and uses placeholder values when no monster is set. AddModel collects one
 * HomeUnit2ViewModel per added model. ViewUpdate then writes every text, icon, tab state and bomb
 * range at once, and starts a coroutine that loads graphics one at a time. That coroutine builds
 * the standing figure, the thumbnail and the passive icons in order, waiting on each load's
 * callback, and calls the caller's Finish at the end. The figure load and the element effect share
 * one coroutine slot, so starting either stops whichever is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeUnit2ViewController : HomeViewControllerBase
{
	/// <summary>
	/// Filled by AddModel in call order; an index into this list is also the key used in
	/// PassiveIconSubList.
	/// </summary>
	private List<HomeUnit2ViewModel> ViewModels = new List<HomeUnit2ViewModel>();
	public HomeUnit2ViewController(PlayerInfoManager.UIStatusParameter type , MonoBehaviour CoroutineObj ) : base( type , CoroutineObj )
	{
	}
	
	public override void AddModel( HomeInnerUIStatusValueModel m )
	{
		base.AddModel(m);
		// The model's ValueObject must carry a HomeUnit2ViewModel component; the base class
		// records the model before its view model is appended here.
		HomeUnit2ViewModel p_viewmodel = m.ValueObject.GetComponent<HomeUnit2ViewModel>();
		ViewModels.Add(p_viewmodel);
	}

	/// <summary>
	/// Handle of the figure or element effect coroutine started last; SetCreateObject_Stand and
	/// SetCreateEffect stop it before starting their own.
	/// </summary>
	private Coroutine CreateCoroutineData = null;

	/// <summary>
	/// Finish of the figure load held in CreateCoroutineData; a call that stops that load invokes
	/// it, so a caller waiting on the figure is still released. SetCreateEffect never stores a
	/// handler here.
	/// </summary>
	private Handler CreateFinishData = null;

	/// <summary>
	/// Sub-icon models made for passive slots, keyed by the view model's index in ViewModels; its
	/// lists are emptied only in ObjectDelete.
	/// </summary>
	private Dictionary<int , List<HomePassiveIconSubModel>> PassiveIconSubList = new Dictionary<int, List<HomePassiveIconSubModel>>();
	
	public override void ObjectDelete()
	{
		PassiveIconSubList.Clear();
		base.ObjectDelete();
	}
	
	public override void ViewUpdate(bool GraphicReflesh , Handler Finish)
	{

		// The caller's Finish is held back from the base call and handed to ViewUpdateCoroutine,
		// which runs it only after all graphics have loaded.
		base.ViewUpdate(GraphicReflesh , null);

		// A null result means no monster is selected, and every field then gets a placeholder:
		// element and races -1, rarity 0, number No.0000, stat values 0 and +0, skill level 1/1,
		// other texts empty.
		MonsterStatusInfo p_view_monster = AbstractManager<UnitViewManager>.GetInstance().GetViewMonsterInfo();

		for(int i = 0 ; i < ViewModels.Count; ++i)
		{
			// Hidden first and shown again only at the level cap below, so an earlier monster's
			// max marker does not stay on.
			ViewModels[i].LevelMaxObjext.SetActive(false);


			//属性
			if(p_view_monster != null)
			{
				SetElement( ViewModels[i].ElementModel, p_view_monster.baseStatus.Attribute );
			}
			else
			{
				SetElement( ViewModels[i].ElementModel, -1 );
			}
			//種族
			SetRace(ViewModels[i].RaceModels[0] , p_view_monster != null ? p_view_monster.baseStatus.Tribe1 : -1);
			SetRace(ViewModels[i].RaceModels[1] , p_view_monster != null ? p_view_monster.baseStatus.Tribe2 : -1);
			// The third race slot is given -1 whatever the monster.
			SetRace(ViewModels[i].RaceModels[2] , -1);

			//図鑑ID
			for(int j = 0 ; j < ViewModels[i].NumberText.Length; ++j)
			{
				if(p_view_monster != null)
				{
					// The 0000 format pads to four digits: PictureBookID 7 gives No.0007, while
					// 12345 is not cut and gives No.12345.
					ViewModels[i].NumberText[j].text = string.Format("No.{0:0000}", p_view_monster.baseStatus.PictureBookID);
				}
				else
				{
					ViewModels[i].NumberText[j].text = @"No.0000";
				}
			}

			//モンスター名
			for(int j = 0 ; j < ViewModels[i].MonsterName.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].MonsterName[j].text = p_view_monster.baseStatus.MonsterName;
				}
				else
				{
					ViewModels[i].MonsterName[j].text = string.Empty;
				}
			}

			//EXP
			for(int j = 0 ; j < ViewModels[i].Exp.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].Exp[j].text = p_view_monster.Exp.ToString();
				}
				else
				{
					ViewModels[i].Exp[j].text = string.Empty;
				}
			}

			//Cost
			for(int j = 0 ; j < ViewModels[i].Cost.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].Cost[j].text = p_view_monster.baseStatus.Cost.ToString();
				}
				else
				{
					ViewModels[i].Cost[j].text = string.Empty;
				}
			}

			//Level
			for(int j = 0 ; j < ViewModels[i].Level.Length; ++j)
			{
				if(p_view_monster != null)
				{
					// Level 30 with MaxLevel 50 shows 30/50.
					ViewModels[i].Level[j].text =p_view_monster.Level.ToString() + "/" + p_view_monster.baseStatus.MaxLevel.ToString();
				}
				else
				{
					ViewModels[i].Level[j].text = string.Empty;
				}
			}

			// A level at or above MaxLevel, for example 50/50, turns the max marker on.
			if(p_view_monster != null && p_view_monster.Level >= p_view_monster.baseStatus.MaxLevel)
			{
				ViewModels[i].LevelMaxObjext.SetActive(true);
			}
			//HP
			for(int j = 0 ; j < ViewModels[i].HP.Length; ++j)
			{
				if(p_view_monster != null)
				{
					// The plain box shows NowHP(), the Plus box puts a plus sign before
					// NowHPPlus(), and the PlusValue box shows the raw HPPlus field, so an HPPlus
					// of 5 reads +5. ATK and REC below follow the same three-box pattern.
					ViewModels[i].HP[j].text = p_view_monster.NowHP().ToString();
				}
				else
				{
					ViewModels[i].HP[j].text = @"0";
				}
			}
			for(int j = 0 ; j < ViewModels[i].HPPlus.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].HPPlus[j].text = @"+" + p_view_monster.NowHPPlus().ToString();
				}
				else
				{
					ViewModels[i].HPPlus[j].text = @"+0";
				}
			}
			for(int j = 0 ; j < ViewModels[i].HPPlusValue.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].HPPlusValue[j].text = @"+" + p_view_monster.HPPlus.ToString();
				}
				else
				{
					ViewModels[i].HPPlusValue[j].text = @"+0";
				}
			}
			//ATK
			for(int j = 0 ; j < ViewModels[i].ATK.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].ATK[j].text = p_view_monster.NowATK().ToString();
				}
				else
				{
					ViewModels[i].ATK[j].text = @"0";
				}
			}
			for(int j = 0 ; j < ViewModels[i].ATKPlus.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].ATKPlus[j].text = @"+" + p_view_monster.NowATKPlus().ToString();
				}
				else
				{
					ViewModels[i].ATKPlus[j].text = @"+0";
				}
			}
			for(int j = 0 ; j < ViewModels[i].ATKPlusValue.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].ATKPlusValue[j].text = @"+" + p_view_monster.ATKPlus.ToString();
				}
				else
				{
					ViewModels[i].ATKPlusValue[j].text = @"+0";
				}
			}

			//REC
			for(int j = 0 ; j < ViewModels[i].Rec.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].Rec[j].text = p_view_monster.NowREC().ToString();
				}
				else
				{
					ViewModels[i].Rec[j].text = @"0";
				}
			}
			for(int j = 0 ; j < ViewModels[i].RecPlus.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].RecPlus[j].text = @"+" + p_view_monster.NowRECPlus().ToString();
				}
				else
				{
					ViewModels[i].RecPlus[j].text = @"+0";
				}
			}
			for(int j = 0 ; j < ViewModels[i].RecPlusValue.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].RecPlusValue[j].text = @"+" + p_view_monster.RECPlus.ToString();
				}
				else
				{
					ViewModels[i].RecPlusValue[j].text = @"+0";
				}
			}
			//AttackType
			if(p_view_monster != null)
			{
				SetAttackAttribute( ViewModels[i].AttackAttribute, p_view_monster.baseStatus.AttackType);
			}
			else
			{
				SetAttackAttribute( ViewModels[i].AttackAttribute, -1);
			}

			//Rare
			if(p_view_monster != null)
			{
				SetRare( ViewModels[i].RareModel ,p_view_monster.baseStatus.Rare);
			}
			else
			{
				SetRare( ViewModels[i].RareModel ,0);
			}

			//ActiveSkill
			for(int j = 0 ; j <  ViewModels[i].ActiveSkillCost.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].ActiveSkillCost[j].text = p_view_monster.GetActiveSkillCost().ToString();
				}
				else
				{
					ViewModels[i].ActiveSkillCost[j].text = @"0";
				}
			}
			for(int j = 0 ; j <  ViewModels[i].ActiveSkillFlaver.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].ActiveSkillFlaver[j].text = p_view_monster.GetActiveSkillDescription();
				}
				else
				{
					ViewModels[i].ActiveSkillFlaver[j].text = string.Empty;
				}
			}
			for(int j = 0 ; j <  ViewModels[i].ActiveSkillLevel.Length; ++j)
			{
				if(p_view_monster != null)
				{
					// Current over max skill level, for example ActiveSkillLevel 2 and max 5 give
					// 2/5.
					ViewModels[i].ActiveSkillLevel[j].text = p_view_monster.ActiveSkillLevel.ToString() + @"/" + p_view_monster.GetActiveSkillMaxLevel().ToString();
				}
				else
				{
					ViewModels[i].ActiveSkillLevel[j].text = @"1/1";
				}
			}
			for(int j = 0 ; j <  ViewModels[i].ActiveSkillName.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].ActiveSkillName[j].text = p_view_monster.GetActiveSkillName();
				}
				else
				{
					ViewModels[i].ActiveSkillName[j].text = string.Empty;
				}
			}
			//BombSkill
			for(int j = 0 ; j <  ViewModels[i].BombSkillName.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].BombSkillName[j].text = p_view_monster.GetBombSkillName();
				}
				else
				{
					ViewModels[i].BombSkillName[j].text = string.Empty;
				}
			}
			for(int j = 0 ; j <  ViewModels[i].BombSkillFlaver.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].BombSkillFlaver[j].text = p_view_monster.GetBombSkillDescription();
				}
				else
				{
					ViewModels[i].BombSkillFlaver[j].text = string.Empty;
				}
			}
			for(int j = 0 ; j <  ViewModels[i].BombSkillPower.Length; ++j)
			{
				if(p_view_monster != null)
				{
					ViewModels[i].BombSkillPower[j].text = p_view_monster.NowBOMBPOW().ToString();
				}
				else
				{
					ViewModels[i].BombSkillPower[j].text = string.Empty;
				}
			}

			//Tabが開いてるかうんぬん
			SetShowSkillTab(ViewModels[i]);

			//タップエフェクトのオブジェクトエフェクトを表示
			if(p_view_monster != null)
			{
				// Started only when a monster exists; it takes the shared coroutine slot, which
				// the figure load started next by ViewUpdateCoroutine then takes over.
				SetCreateEffect(p_view_monster.baseStatus.Attribute , ViewModels[i].EffectAnchor, GraphicReflesh);
			}

			//FAVORITE系マスクを出すか
			ViewModels[i].FavoriteIcon.SetActive(AbstractManager<UnitViewManager>.GetInstance().ShowFavoriteIcon);
			//FAVORITE系アイコンを表示するか
			if(p_view_monster != null)
			{
				// FavoriteOn and FavoriteOff are switched only when a monster exists; with none
				// they keep their earlier state, while FavoriteIcon above follows the manager's
				// ShowFavoriteIcon flag either way.
				ViewModels[i].FavoriteOff.SetActive(!p_view_monster.IsFavorite);
				ViewModels[i].FavoriteOn.SetActive(p_view_monster.IsFavorite);
			}

			//ボム範囲を描画
			if(p_view_monster != null)
			{
				AbstractManager<PlayerBombSkillManager>.GetInstance().ConfigureBombRangeMap(p_view_monster.baseStatus.BomSkillID, ViewModels[i].BombSkillRangeRoot, 0);
			}
		}
		
		// Runs on CoroutineObject, so the graphics appear over later frames after ViewUpdate has
		// returned.
		CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh , Finish));
	}


	/// <summary>
	/// Reads the monster again and, for each view model in turn, starts one load at a time,
	/// spinning on yield return 0 (one frame each) until that load's callback clears its flag.
	/// </summary>
	private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh , Handler Finish)
	{
		MonsterStatusInfo p_view_monster = AbstractManager<UnitViewManager>.GetInstance().GetViewMonsterInfo();
		for(int i = 0 ; i < ViewModels.Count; ++i)
		{


			if(p_view_monster != null)
			{

				bool p_next = true;
				// The lambda clears p_next either when the figure load ends or when a later
				// SetCreateObject_Stand or SetCreateEffect stops the load and runs its pending
				// Finish.
				SetCreateObject_Stand( ViewModels[i].UnitStandAnchor, p_view_monster , GraphicReflesh,
				                      ()=>{ p_next = false;} ); 
				while(p_next)
				{
					yield return 0;
				}
			}




			//モンスターのグラフィック
			if(p_view_monster != null)
			{
				bool p_next = true;
				SetCreateObject_MonsterThumbNail(p_view_monster.MonsterGraphicID , p_view_monster.baseStatus.Attribute, ViewModels[i].UnitIconAnchor , GraphicReflesh , ()=>{p_next = false;});
				while(p_next)
				{
					yield return 0;
				}
			}


			// With no monster the array is empty and the passive loop is skipped, so the
			// p_view_monster uses inside it are reached only with a monster. PassiveAnchor must
			// hold at least as many entries as this array.
			int[] PassiveSkill = p_view_monster != null ? p_view_monster.AllPassiveSkillID_Future() : new int[0];
			for(int PassiveIconIndex = 0 ; PassiveIconIndex < PassiveSkill.Length; ++PassiveIconIndex)
			{
				int passiveid = PassiveSkill[PassiveIconIndex];
				
				bool p_next = true;
				// A type icon is requested for every id, zero and negative ones included.
				SetCreateObject_TypeIcon( passiveid , ViewModels[i].PassiveAnchor[PassiveIconIndex] , GraphicReflesh,
				                         ()=>{ p_next = false;} );
				while(p_next)
				{
					yield return 0;
				}

				tk2dButton p_ActiveSKillButton = null;
				// Buttons and sub-icons are built only when GraphicReflesh is true; otherwise only
				// the type icon above is requested for the slot.
				if(GraphicReflesh)
				{
					// Only positive ids get a button; the anchor must then carry a tk2dButton,
					// whose viewCamera is set to the home inner screen camera.
					if(passiveid > 0)
					{
						p_ActiveSKillButton = ViewModels[i].PassiveAnchor[PassiveIconIndex].GetComponent<tk2dButton>();
						
						p_ActiveSKillButton.viewCamera = AbstractManager<HomeInnerScreenManager>.GetInstance().ScreenCamera;
						
						//ボタンを登録
						HomeInnerTransitionModel p_TransitionModel = new HomeInnerTransitionModel();
						// The press fields carry the SkillInformation special command with the
						// passive id as its single argument, while the hold command is -1 with
						// null arguments and both state ids are 0 with screen type none.
						p_TransitionModel.Button = p_ActiveSKillButton;
						p_TransitionModel.DownStateID = 0;
						p_TransitionModel.DownType = HomeFactory.HomeScreenType.none;
						p_TransitionModel.DownButtonSpecialCommandID = (int)SpecialButtonCommand.Type.SkillInformation ;
						p_TransitionModel.DownButtonSpecialArguments = new int[]{passiveid};
						p_TransitionModel.HoldStateID = 0;
						p_TransitionModel.HoldType = HomeFactory.HomeScreenType.none;
				
						p_TransitionModel.HoldButtonSpecialCommandID = -1;
						p_TransitionModel.HoldButtonSpecialArguments = null;
						AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonEvent(p_TransitionModel);
					}

					// p_next is reused as the wait flag for the sub-icon part.
					p_next = true;
					GameObject p_AddPassiveIcon = null;
					AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel( HomePartsPfefabsModel.PartsName.PassiveIconSub , (o)=>{
						p_AddPassiveIcon = o;
						p_next = false;});
					while(p_next)
					{
						yield return 0;
					}

					// A null part skips all the setup below, and no PassiveIconSubList entry is
					// added for that slot.
					if(p_AddPassiveIcon != null)
					{
						p_AddPassiveIcon.transform.parent = ViewModels[i].PassiveAnchor[PassiveIconIndex].transform;
						
						p_AddPassiveIcon.ChangeLayer(ViewModels[i].PassiveAnchor[PassiveIconIndex].layer);
						
						// Setting transform.parent keeps the world pose, so the local position and
						// scale are reset to put the part at the anchor's origin at unit size.
						p_AddPassiveIcon.transform.localPosition = Vector3.zero;
						p_AddPassiveIcon.transform.localScale = Vector3.one;
						
						ala.Add(p_AddPassiveIcon);
						
						HomePassiveIconSubModel p_HomePassiveIconSubModel = null;
						p_HomePassiveIconSubModel = p_AddPassiveIcon.GetComponent<HomePassiveIconSubModel>();

						p_HomePassiveIconSubModel.PassiveIconOver.SetActive(false);
						p_HomePassiveIconSubModel.PassiveIConSel.SetActive(false);
						p_HomePassiveIconSubModel.PassiveIconOver.SetActive(false);
						// The black overlay is shown only for the id -2.
						p_HomePassiveIconSubModel.PassiveIConBlack.SetActive(passiveid == -2);
						p_HomePassiveIconSubModel.PassiveIConAdd.SetActive(false);
						// With a fixed passive only slot 0 shows the fix mark; three passives give
						// the mark on the first slot and none on the other two.
						if(p_view_monster.CheckFixingPassive())
						{
							p_HomePassiveIconSubModel.PassiveIConFix.SetActive( PassiveIconIndex == 0);
						}
						else
						{
							p_HomePassiveIconSubModel.PassiveIConFix.SetActive( false );
						}

						// The list for view model i is made on its first sub-icon.
						if(PassiveIconSubList.ContainsKey(i) == false)
						{
							PassiveIconSubList.Add(i , new List<HomePassiveIconSubModel>());
						}
						PassiveIconSubList[i].Add(p_HomePassiveIconSubModel);
					}
				}
			}
		}
		
		// Reached after every view model has finished its loads.
		Finish();
	}
	
	
	/// <summary>
	/// Stops any figure or effect load already running and runs its stored Finish first, then
	/// records this call's Finish so that a later call can release it in turn.
	/// </summary>
	public void SetCreateObject_Stand(GameObject Anchor, MonsterStatusInfo b_info , bool GraphicReflesh , Handler Finish )
	{
		if(CreateCoroutineData != null)
		{
			CoroutineObject.StopCoroutine(CreateCoroutineData);
			Handler p_finish = CreateFinishData;
			CreateFinishData = null;
			if(p_finish != null)
			{
				p_finish();
			}
		}
		CreateFinishData = Finish;
		CreateCoroutineData = CoroutineObject.StartCoroutine(CreateObject(b_info,Anchor,GraphicReflesh,Finish));
	}
	
	private IEnumerator CreateObject(MonsterStatusInfo status ,GameObject Anchor , bool GraphicReflesh , Handler Finish)
	{
		GameObject p_cardObject = null;

		bool p_loop = true;
		// With no status, or with GraphicReflesh false, nothing is loaded and the method goes
		// straight to clearing the slot and calling Finish.
		if(status != null && GraphicReflesh)
		{
			int ID = status.baseStatus.GraphicID;
			int Attribute = status.baseStatus.Attribute;
			
			// Both the success and the failure callback end the wait; on failure p_cardObject
			// stays null and nothing is added.
			AbstractManager<MonsterFactory>.GetInstance().CreateCard( ID , (a)=>
			                                   {
				p_cardObject = a;
				p_loop = false;
				return;
			}
			, ()=>
			{
				p_loop = false;
			});
			
			while(p_loop)
			{
				yield return 0;
			}
			if(p_cardObject != null)
			{
				// An empty holder is placed under the anchor and the copy goes inside it, so the
				// holder carries the anchor's layer and unit scale and is what gets recorded in
				// ala.
				GameObject addObj = new GameObject();
				addObj.transform.parent = Anchor.transform;
				addObj.transform.localPosition = Vector3.zero;
				addObj.transform.localScale = Vector3.one;
				addObj.layer = Anchor.layer;
				
				GameObject addobj1 = Object.Instantiate(p_cardObject) as GameObject;
				addobj1.transform.parent = addObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;
				
				ala.Add(addObj);

				// The factory's object is destroyed once copied, so only the copy under the holder
				// remains.
				Object.Destroy(p_cardObject);
			}
		}

		// Both fields are cleared before Finish runs, so a later SetCreateObject_Stand finds no
		// load to stop.
		CreateCoroutineData = null;
		CreateFinishData = null;
		Finish();
	}
	
	
	public void SetCreateEffect(int Attribute , GameObject Anchor , bool GraphicReflesh)
	{
		// This shares CreateCoroutineData with the figure load, so calling it while a figure is
		// loading stops that load, and the stopped figure's Finish is run at once.
		if(CreateCoroutineData != null)
		{
			CoroutineObject.StopCoroutine(CreateCoroutineData);
			Handler p_finish = CreateFinishData;
			CreateFinishData = null;
			if(p_finish != null)
			{
				p_finish();
			}
		}
		
		// The Finish given here only clears CreateCoroutineData, and nothing is stored in
		// CreateFinishData for it.
		CreateCoroutineData = CoroutineObject.StartCoroutine(CreateEffect(Attribute,Anchor,GraphicReflesh,()=>{CreateCoroutineData = null;} ));
	}
	
	/// <summary>
	/// The effect is built before the first yield, so it already exists when StartCoroutine
	/// returns; the one-frame wait only delays Finish, and a stop during that frame skips just the
	/// clearing of CreateCoroutineData.
	/// </summary>
	private IEnumerator CreateEffect(int Attribute , GameObject Anchor , bool GraphicReflesh , Handler Finish)
	{
		//エフェクト属性をみて作成
		if(GraphicReflesh)
		{
			// CreateElementEffect returns its object directly; a null result adds nothing.
			GameObject p_ElementEffectObj = AbstractManager<HomeEffectFactory>.GetInstance().CreateElementEffect(Attribute );
			
			if(p_ElementEffectObj != null)
			{
				GameObject addObj = new GameObject();
				addObj.transform.parent = Anchor.transform;
				addObj.transform.localPosition = Vector3.zero;
				addObj.transform.localScale = Vector3.one;
				addObj.layer = Anchor.layer;
				
				GameObject addobj1 = Object.Instantiate(p_ElementEffectObj) as GameObject;
				addobj1.transform.parent = addObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;
				ala.Add(addObj);

				// The factory's object is destroyed once copied, leaving only the copy under the
				// holder.
				Object.Destroy(p_ElementEffectObj);
			}
		}

		yield return 0;

		Finish();
	}


	



	/// <summary>
	/// Each tab's position in p_Tabs is cast to SkillTabButtonType, so leader, active and bomb must
	/// match that enum's values 0, 1 and 2. If NowSkillTabType has value 1, the active skill root
	/// and its ButtonOn are shown, and the other two tabs show only ButtonOff.
	/// </summary>
	private void SetShowSkillTab(HomeUnit2ViewModel ViewModel)
	{
		SkillTabStructure[] p_Tabs = new SkillTabStructure[3];
		p_Tabs[0] = ViewModel.UnitLeaderSkill;
		p_Tabs[1] = ViewModel.ActiveSkill;
		p_Tabs[2] = ViewModel.BombSkill;

		for(int i = 0 ; i < 3 ; ++i)
		{
			if(p_Tabs[i] == null)
			{
				continue;
			}

			bool p_flag = (AbstractManager<UnitViewManager>.GetInstance().NowSkillTabType == (SkillTabButtonType)i);
			
			// Missing tabs or parts are skipped one by one, so a view model may leave out any of
			// them.
			if(p_Tabs[i].ObjectRoot != null)
			{
				p_Tabs[i].ObjectRoot.SetActive(p_flag);
			}

			if(p_Tabs[i].ButtonOn != null)
			{
				p_Tabs[i].ButtonOn.SetActive( p_flag);
			}

			if(p_Tabs[i].ButtonOff != null)
			{
				p_Tabs[i].ButtonOff.SetActive( !p_flag );
			}
			}


		p_Tabs = null;
	}
}
