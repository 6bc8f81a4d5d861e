/*
 * Drives the helper-selection home screen: for each registered view it shows the stats and skills
 * of the main and sub helper monsters, builds their framed thumbnails, and fills a card list with
 * every monster the box manager returns for helper setting. AddModel must run before ViewUpdate,
 * and it keeps ViewModels, VariableController and the base model list in the same order, so one
 * index addresses all three. ViewUpdate runs a coroutine on CoroutineObject that fills text first,
 * then waits on each thumbnail and each card list in turn, and calls Finish only once all of them
 * are done. The organization shine events toggle the main and sub selection highlights.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeHelperSelViewController : HomeViewControllerBase {

	private List<HomeHelperSelViewModel> ViewModels;
	private List<HomeVariableHelperSelController> VariableController;

	private Coroutine CreateCoroutineData;

	public HomeHelperSelViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
	:base(type,CoroutineObj)
	{
		ViewModels = new List<HomeHelperSelViewModel>();
		VariableController = new List<HomeVariableHelperSelController>();
	}
	
	public override void AddModel(HomeInnerUIStatusValueModel m){
		base.AddModel(m);
		
		HomeHelperSelViewModel ViewModel;
		ViewModel = m.ValueObject.GetComponent<HomeHelperSelViewModel>();
		
		ViewModels.Add(ViewModel);
		
		// The card list controller gets the view's variable area and the shared coroutine host,
		// and is stored at the same index as its view model.
		VariableController.Add(new HomeVariableHelperSelController(ViewModel.VariableObject,CoroutineObject));
	}
	
	public override void InitializeEvent (HomeViewCommandEvent e) {
		base.InitializeEvent(e);
		//キャラクター編成表示用
		ViewEvents.OrganizationShineOnEvent +=new HandlerINT(this.ShineOn);
		ViewEvents.OrganizationShineOffEvent +=new Handler(this.ShineOff);
		
	}
	
	public override void Destroy(){
		// Assigning null removes every handler on these two events, not just this controller's,
		// and this happens before base teardown.
		ViewEvents.OrganizationShineOnEvent = null;
		ViewEvents.OrganizationShineOffEvent = null;
		base.Destroy();
	}
	
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		// The base gets a null callback so the caller's Finish runs only at the end of the
		// coroutine below.
		base.ViewUpdate(GraphicReflesh,null);
		CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh,Finish));
		
	}
	
	IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
	{
		//リストを生成し、ヘルパースロットのモンスターを格納する
		List<bool> selectFlg = new List<bool>();
		List<int> selectBoxID = new List<int>();
		List<bool> OpenFlgList = new List<bool>();
		List<MonsterStatusInfo> statusList = new List<MonsterStatusInfo>();
		
		//バトルで使用できるモンスターを取得
		BoxMonsterStatusInfo[] tmpStatus = AbstractManager<BoxManager>.GetInstance().GetNowBoxInfo(BoxManager.SortCalledScreenType.HelperSet);
		// The main and sub helper box IDs decide both the selection flags in the card list and
		// which monsters fill the two helper slots.
		int HelperSelID = AbstractManager<PlayerInfoManager>.GetInstance().MyHelperMonsterBoxID_Main;
		int HelperSubSelID = AbstractManager<PlayerInfoManager>.GetInstance().MyHelperMonsterBoxID_Sub;
		
		for(int i = 0; i < tmpStatus.Length;i++){
			selectBoxID.Add(tmpStatus[i].BoxID);
			statusList.Add(tmpStatus[i].MonsterStatus);
			
			// An entry is flagged selected when its box ID matches either helper slot; with
			// helpers 12 and 40, only the entries whose BoxID is 12 or 40 get true.
			if(tmpStatus[i].BoxID == HelperSelID || tmpStatus[i].BoxID == HelperSubSelID)
			{
				selectFlg.Add(true);
			}
			else
			{
				selectFlg.Add(false);
			}
			
			
			// The four lists are filled in the same loop, so index k in each describes the same
			// box entry when they are handed to the card list.
			OpenFlgList.Add(tmpStatus[i].BoxSelectFlg);
		}
		
		//ヘルパースロットのモンスターの情報を組み合わせる
		BoxMonsterStatusInfo main_Status = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(HelperSelID);
		BoxMonsterStatusInfo sub_Status = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(HelperSubSelID);
		
		// These defaults remain on screen for any slot whose status or monster is missing.
		string LevelText_Main = "0/0";
		string LevelText_Sub = "0/0";
		string ATKText_Main = "0";
		string ATKPlusText_Main = "+0";
		string ATKText_Sub = "0";
		string ATKPlusText_Sub = "+0";
		string CostText_Main = "0";
		string CostText_Sub = "0";
		
		string AllRechainceText = "0";
		string AllRechaincePlusText = "+0";
		string HPText = "0";
		string HPPlusText = "+0";
		
		int RechainceValue_Main = 0;
		int RechainceValue_Sub = 0;
		int RechainceValuePlus_Main = 0;
		int RechainceValuePlus_Sub = 0;
		int HpValue_Main = 0;
		int HpValue_Sub = 0;
		int HPValuePlus_Main = 0;
		int HPValuePlus_Sub = 0;
		
		if(main_Status != null && main_Status.MonsterStatus != null)
		{
			// The level reads as current over max, for example 35/50.
			LevelText_Main = main_Status.MonsterStatus.Level.ToString() + "/" + main_Status.MonsterStatus.baseStatus.MaxLevel.ToString();
			ATKText_Main = main_Status.MonsterStatus.NowAllATK().ToString();
			ATKPlusText_Main = "+" + main_Status.MonsterStatus.NowATKPlus().ToString();
			CostText_Main = main_Status.MonsterStatus.baseStatus.Cost.ToString();
			
			RechainceValue_Main = main_Status.MonsterStatus.NowAllREC();
			RechainceValuePlus_Main = main_Status.MonsterStatus.NowRECPlus();
			HpValue_Main = main_Status.MonsterStatus.NowAllHP();
			HPValuePlus_Main = main_Status.MonsterStatus.NowHPPlus();
		}
		
		if(sub_Status != null && sub_Status.MonsterStatus != null)
		{
			LevelText_Sub = sub_Status.MonsterStatus.Level.ToString() + "/" + sub_Status.MonsterStatus.baseStatus.MaxLevel.ToString();
			// The sub slot takes its attack, recovery and HP totals from the Sub variants, while
			// the plus values come from the same methods as the main slot.
			ATKText_Sub = sub_Status.MonsterStatus.NowAllATKSub().ToString();
			ATKPlusText_Sub = "+" + sub_Status.MonsterStatus.NowATKPlus().ToString();
			CostText_Sub = sub_Status.MonsterStatus.baseStatus.Cost.ToString();
			
			RechainceValue_Sub = sub_Status.MonsterStatus.NowAllRECSub();
			RechainceValuePlus_Sub = sub_Status.MonsterStatus.NowRECPlus();
			HpValue_Sub = sub_Status.MonsterStatus.NowAllHPSub();
			HPValuePlus_Sub = sub_Status.MonsterStatus.NowHPPlus();
		}
		// Recovery and HP are shown only as combined totals: main recovery 120 plus sub 80 shows
		// 200, and plus values 5 and 3 show +8.
		AllRechainceText = (RechainceValue_Main + RechainceValue_Sub).ToString();
		AllRechaincePlusText = "+" + (RechainceValuePlus_Main + RechainceValuePlus_Sub).ToString();
		HPText = (HpValue_Main + HpValue_Sub).ToString();
		HPPlusText = "+" + (HPValuePlus_Main + HPValuePlus_Sub).ToString();
		
		//レベルMAXマークの表示の管理
		for(int i = 0; i < ViewModels.Count;i++)
		{
			// The MAX mark appears once level reaches the cap, so 50/50 shows it and 49/50 hides
			// it; an empty slot hides it.
			if(main_Status != null && main_Status.MonsterStatus != null && main_Status.MonsterStatus.Level >= main_Status.MonsterStatus.baseStatus.MaxLevel)
			{
				ViewModels[i].LevelMaxMainObject.SetActive(true);
			}
			else
			{
				ViewModels[i].LevelMaxMainObject.SetActive(false);
			}
			
			if(sub_Status != null && sub_Status.MonsterStatus != null && sub_Status.MonsterStatus.Level >= sub_Status.MonsterStatus.baseStatus.MaxLevel)
			{
				ViewModels[i].LevelMaxSubObject.SetActive(true);
			}
			else
			{
				ViewModels[i].LevelMaxSubObject.SetActive(false);
			}
			
			//能力値
			for(int j = 0; j < ViewModels[i].MainLevelText.Length; j++)
			{
				ViewModels[i].MainLevelText[j].text = LevelText_Main;
			}
			for(int j = 0; j < ViewModels[i].SubLevelText.Length; j++)
			{
				ViewModels[i].SubLevelText[j].text = LevelText_Sub;
			}
			
			for(int j = 0; j < ViewModels[i].MainATKText.Length; j++)
			{
				ViewModels[i].MainATKText[j].text = ATKText_Main;
			}
			for(int j = 0; j < ViewModels[i].MainATKPlusText.Length; j++)
			{
				// Entries in the plus-text arrays may be unassigned, so null slots are skipped;
				// the plain text arrays are written without a null check.
				if(ViewModels[i].MainATKPlusText[j] != null)
				{
					ViewModels[i].MainATKPlusText[j].text = ATKPlusText_Main;
				}
			}
			
			for(int j = 0; j < ViewModels[i].SubATKText.Length; j++)
			{
				ViewModels[i].SubATKText[j].text = ATKText_Sub;
			}
			for(int j = 0; j < ViewModels[i].SubATKPlusText.Length; j++)
			{
				if(ViewModels[i].SubATKPlusText[j] != null)
				{
					ViewModels[i].SubATKPlusText[j].text = ATKPlusText_Sub;
				}
			}
			
			for(int j = 0; j < ViewModels[i].MainCostText.Length; j++)
			{
				ViewModels[i].MainCostText[j].text = CostText_Main;
			}
			for(int j = 0; j < ViewModels[i].SubCostText.Length; j++)
			{
				ViewModels[i].SubCostText[j].text = CostText_Sub;
			}
			
			for(int j = 0; j < ViewModels[i].AllRecText.Length; j++)
			{
				ViewModels[i].AllRecText[j].text = AllRechainceText;
			}
			for(int j = 0; j < ViewModels[i].AllRecPlusText.Length; j++)
			{
				if(ViewModels[i].AllRecPlusText[j] != null)
				{
					ViewModels[i].AllRecPlusText[j].text = AllRechaincePlusText;
				}
			}
			
			for(int j = 0; j < ViewModels[i].AllHPText.Length; j++)
			{
				ViewModels[i].AllHPText[j].text = HPText;
			}
			for(int j = 0; j < ViewModels[i].AllHPPlusText.Length; j++)
			{
				if(ViewModels[i].AllHPPlusText[j] != null)
				{
					ViewModels[i].AllHPPlusText[j].text = HPPlusText;
				}
			}
			
			//アクティブスキルの表示の管理
			for(int j = 0; j < ViewModels[i].ActiveSkillCostText.Length; j++)
			{
				// Only the main helper's active and bomb skills are shown; the sub helper's skills
				// never reach these fields.
				if(main_Status != null && main_Status.MonsterStatus != null)
				{
					ViewModels[i].ActiveSkillCostText[j].text = main_Status.MonsterStatus.GetActiveSkillCost().ToString();
				}
				else
				{
					ViewModels[i].ActiveSkillCostText[j].text = "0";
				}
			}
			for(int j = 0; j < ViewModels[i].ActiveSkillDescription.Length; j++)
			{
				if(main_Status != null && main_Status.MonsterStatus != null)
				{
					ViewModels[i].ActiveSkillDescription[j].text = main_Status.MonsterStatus.GetActiveSkillDescription();
				}
				else
				{
					ViewModels[i].ActiveSkillDescription[j].text = "0";
				}
			}
			for(int j = 0; j < ViewModels[i].ActiveSkillName.Length; j++)
			{
				if(main_Status != null && main_Status.MonsterStatus != null)
				{
					ViewModels[i].ActiveSkillName[j].text = main_Status.MonsterStatus.GetActiveSkillName();
				}
				else
				{
					ViewModels[i].ActiveSkillName[j].text = "0";
				}
			}
			for(int j = 0; j < ViewModels[i].ActiveSkillLevelText.Length; j++)
			{
				if(main_Status != null && main_Status.MonsterStatus != null)
				{
					ViewModels[i].ActiveSkillLevelText[j].text = main_Status.MonsterStatus.ActiveSkillLevel.ToString() + "/" + main_Status.MonsterStatus.GetActiveSkillMaxLevel().ToString();
				}
				else
				{
					// With no main helper the active skill level shows 1/1, while cost,
					// description and name show 0.
					ViewModels[i].ActiveSkillLevelText[j].text = "1/1";
				}
			}
			
			//ボムスキルの表示の管理
			for(int j = 0; j < ViewModels[i].BombSkillName.Length; j++)
			{
				if(main_Status != null && main_Status.MonsterStatus != null)
				{
					ViewModels[i].BombSkillName[j].text = main_Status.MonsterStatus.GetBombSkillName();
				}
				else
				{
					// The bomb skill fields are cleared to empty strings when there is no main
					// helper.
					ViewModels[i].BombSkillName[j].text = string.Empty;
				}
			}
			for(int j = 0; j < ViewModels[i].BombSkillDescription.Length; j++)
			{
				if(main_Status != null && main_Status.MonsterStatus != null)
				{
					ViewModels[i].BombSkillDescription[j].text = main_Status.MonsterStatus.GetBombSkillDescription();
				}
				else
				{
					ViewModels[i].BombSkillDescription[j].text = string.Empty;
				}
			}
			for(int j = 0; j < ViewModels[i].BombSkillPowerText.Length; j++)
			{
				if(main_Status != null && main_Status.MonsterStatus != null)
				{
					ViewModels[i].BombSkillPowerText[j].text = main_Status.MonsterStatus.NowBOMBPOW().ToString();
				}
				else
				{
					ViewModels[i].BombSkillPowerText[j].text = string.Empty;
				}
			}
			
			//ボムスキルの効果範囲の表示の管理
			if(main_Status != null && main_Status.MonsterStatus != null)
			{
				// The range map is configured only when a main helper exists, using its bomb skill
				// ID and this view's range root.
				AbstractManager<PlayerBombSkillManager>.GetInstance().ConfigureBombRangeMap(main_Status.MonsterStatus.baseStatus.BomSkillID,ViewModels[i].BombRangeRoot, 0);
			}
		}
		
		//モンスターの画像を生成
		for(int i = 0; i < ViewModels.Count;i++){
			bool loop1 = true;
			bool loop2 = false;
			if(main_Status != null && main_Status.MonsterStatus != null)
			{
				loop1 = true;
				// The callback clears loop1, and the while loop yields each frame until then, so
				// the main thumbnail finishes before the sub one starts.
				SetCreateObject(main_Status,ViewModels[i].MainAnchor,GraphicReflesh,delegate(){loop1 = false;});
				while(loop1)
				{
					yield return 0;
				}
			}
			if(sub_Status != null && sub_Status.MonsterStatus != null)
			{
				loop2 = true;
				SetCreateObject(sub_Status,ViewModels[i].SubAnchor,GraphicReflesh,delegate(){loop2 = false;});
				while(loop2)
				{
					yield return 0;
				}
			}
		}
		
		//カードリストの生成
		for(int i = 0; i < VariableController.Count; i++){
			bool loop = true;
			// Each card list is built from arrays copied from the four lists and gets the base
			// VariableReflesh flag; the loop waits until its callback fires.
			VariableController[i].SetCreateObjects(statusList.ToArray(),selectBoxID.ToArray(),selectFlg.ToArray(),OpenFlgList.ToArray(),VariableReflesh,delegate(){loop = false;});
			while(loop){
				yield return 0;
			}
			// The scroll limit is set from the list's height only after the list has been built,
			// so it reflects the new cards.
			if(model[i].ScrollMoveFlg){
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i],VariableController[i].GetNowVariableModelHeight());
			}
		}
		Finish();
	}
	
	
	public void SetCreateObject(BoxMonsterStatusInfo status,GameObject Anchors, bool GraphicReflesh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(CreateObject_ThumbNail(status,Anchors,GraphicReflesh,Finish));
	}
	
	/// <summary>
	/// Builds a framed thumbnail under Anchor and always calls Finish, whether or not anything was
	/// created; with no monster or with GraphicReflesh false it finishes at once and leaves the
	/// anchor unchanged.
	/// </summary>
	private IEnumerator CreateObject_ThumbNail(BoxMonsterStatusInfo status, GameObject Anchor, bool GraphicReflesh, Handler Finish)
	{
		GameObject OriginalSprObj = null;
		GameObject ThumbFrameObj = null;
		
		bool loop1 = true;
		bool loop2 = false;
		
		if(status.MonsterStatus != null && GraphicReflesh)
		{
			//描画IDを取得する
			int ID = status.MonsterStatus.baseStatus.GraphicID;
			int Attribute = status.MonsterStatus.baseStatus.Attribute;
			
			MonsterFactory TmpFactory = AbstractManager<MonsterFactory>.GetInstance();
			TmpFactory.CreateThumbnail(ID,null,delegate(GameObject obj) {OriginalSprObj = obj; loop1 = false;});
			while(loop1)
			{
				yield return 0;
			}
			
			//ユーザーアイコンの制作
			loop2 = true;
			// Both the success and the failure callback end the wait, so ThumbFrameObj can still
			// be null after this and the icon is then placed without a frame.
			TmpFactory.CreatePlayerFrame(true,delegate(GameObject obj){ThumbFrameObj = obj;loop2 = false;},delegate(){loop2 = false;});
			while(loop2)
			{
				yield return 0;
			}
			
			
			if(OriginalSprObj != null)
			{
				//オブジェクト作成時のアンカーとなるオブジェクトを生成する
				GameObject addObj = new GameObject();
				addObj.transform.parent = Anchor.transform;
				addObj.transform.localPosition = Vector3.zero;
				addObj.transform.localScale = Vector3.one;
				addObj.layer = Anchor.layer;
				
				//アイコン画像を作成
				GameObject addobj1 = (GameObject)Object.Instantiate(OriginalSprObj);
				addobj1.transform.parent = addObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;
				
				//ユーザーアイコンでアイコン画像をラッピング
				if(ThumbFrameObj != null)
				{
					GameObject addobj2 = (GameObject)Object.Instantiate(ThumbFrameObj);
					addobj2.transform.parent = addObj.transform;
					addobj2.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
					addobj2.transform.localScale = Vector3.one;
					addobj2.ChangeLayer(Anchor.layer);
					
					//アイコン画像をフレームアイコンのオブジェクトにくっつける
					PlayerUnitAttackFrameModel elementModel = addobj2.GetComponent<PlayerUnitAttackFrameModel>();
					// Attribute indexes the deco and frame sprite name arrays, so it must fall
					// inside their length.
					elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
					elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);
					// The icon copy moves from the wrapper into the frame's monster anchor and has
					// its position and scale reset there.
					addobj1.transform.parent = elementModel.MonsterAnchor.transform;
					addobj1.transform.localPosition = Vector3.zero;
					addobj1.transform.localScale = Vector3.one;
					
					//ボタン要素とコライダー要素を無効化
					addobj2.GetComponent<tk2dButton>().enabled = false;
					addobj2.GetComponent<BoxCollider>().enabled = false;
				}
				ala.Add(addObj);
				
				// The originals are destroyed only once both copies have been made from them.
				Object.Destroy(OriginalSprObj);
				if(ThumbFrameObj != null)
				{
					Object.Destroy(ThumbFrameObj);
				}
			}
		}
		Finish();
		yield break;
	}
	
	
	/// <summary>
	/// An argument of 0 highlights the main slot, 1 highlights the sub slot, and any other value
	/// turns both highlights off.
	/// </summary>
	public void ShineOn(int num)
	{
		for(int i = 0; i < ViewModels.Count; i++)
		{
			ViewModels[i].MainSelectObject.SetActive(num == 0);
			ViewModels[i].SubSelectObject.SetActive(num == 1);
		}
	}
	
	public void ShineOff()
	{
		for(int i = 0; i < ViewModels.Count; i++)
		{
			ViewModels[i].MainSelectObject.SetActive(false);
			ViewModels[i].SubSelectObject.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Forwards the per-frame update to each card list controller with fixed arguments after the
	/// base update.
	/// </summary>
	public override void Update()
	{
		base.Update();
		for(int i = 0; i < VariableController.Count; i++){
			VariableController[i].ActiveUpdate(0.0f,1.0f,0.0f,1.0f);
		}
	}
}
