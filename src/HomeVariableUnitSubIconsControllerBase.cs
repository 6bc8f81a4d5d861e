/*
 * Shared base for scrolling lists of unit icons. SetCreateObjects stores the status, box ID, parts
 * type and sale arrays, all indexed by list position. On the first graphic refresh it creates
 * anchors and waits for InitCreateCoroutine, which here only clears ViewObject and yields a frame.
 * It then resets the evolution flags, adds buttons and calls ActiveUpdate. ActiveUpdate starts
 * thumbnail loads, points each visible button at its box ID and calls ObjectViewRefresh.
 * DisplayHomeUnitBoxPartsModelIcon turns a DisplayItems value, with its bit mask of Disp flags and
 * its strings, into the visible parts of one slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeVariableUnitSubIconsControllerBase : HomeVariableControllerBase {
	public const string LevelString = "LV.";
	/// <summary>
	/// Added in front of the level text only at max level. It takes effect only on labels whose
	/// inlineStyling is on.
	/// </summary>
	public const string LevelMaxStringColor = "^m09";
	
	public const string SkillLevelString = "SLV.";
	public const string SkillLevelMaxStringColor = "^m09";
	
	public const string PlusString = "+";
	
	/// <summary>
	/// Each Disp constant is a single bit, combined with | into DisplayItems.DisplayFlag. For
	/// example, DispTeam | DispLevel gives 2049, which turns on the team marker and the level
	/// labels.
	/// </summary>
	protected const int DispTeam = 1;
	protected const int DispMainTeam = 2;
	protected const int DispSubTeam = 4;
	protected const int DispHelper = 8;
	protected const int DispOver = 16;
	protected const int DispSale = 32;
	protected const int DispExempt = 64;
	protected const int DispFavorite = 128;
	protected const int DispSaleNum = 256;
	protected const int DispHideShadow = 512;
	protected const int DispLevelObject = 1024;
	protected const int DispLevel = 2048;
	protected const int DispFavoriteIcon = 8192;
	protected const int DispRare = 16384;
	protected const int DispPlusStatus = 32768;
	protected const int DispEvolution = 65536;
	protected const int DispSkillLevel = 131072;
	protected const int DispType = 262144;
	protected const int DispSelectEffect = 524288;
	
	protected List<tk2dButton> MonsterInfoButtons;
	/// <summary>
	/// One flag per list position, reset to false on first build. It records whether the evolution
	/// marker has already been turned on for that position.
	/// </summary>
	protected List<bool> EvolutionEnableList;
	/// <summary>
	/// Stored by GraphicRefleshCoroutine. BoxID and SaleNum are read by list position i or by
	/// MonsterListIndex.
	/// </summary>
	protected int[] BoxID;
	protected int[] PartsType;
	protected int[] SaleNum;
	protected MonsterStatusInfo[] MonsterStatusList;
	public HomeVariableUnitSubIconsControllerBase(HomeVariableModel m,MonoBehaviour CoroutineObj):base(m,CoroutineObj){
		MonsterInfoButtons = new List<tk2dButton>();
		EvolutionEnableList = new List<bool>();
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}
	
	/// <summary>
	/// Neutral defaults: no flags and AnchorID -1, which makes DisplayHomeUnitBoxPartsModelIcon
	/// return at once, plus MonsterListIndex -1 and empty strings.
	/// </summary>
	protected void ClearDisplayItems(out HomeVariableUnitSubIconsControllerBase.DisplayItems items){
		items.DisplayFlag = 0;
		items.AnchorID = -1;
		items.SaleNum = 0;
		items.MonsterStatus = null;
		items.MonsterListIndex = -1;
		items.StatusString0 = string.Empty;
		items.StatusString1 = string.Empty;
		items.InlineStyling = false;
		items.IconName = string.Empty;
	}
	/// <summary>
	/// Empties the lists but keeps them for reuse. Destroy also sets them to null, which is why
	/// both methods null-check.
	/// </summary>
	public override void ObjectDelete ()
	{
		if(MonsterInfoButtons != null)MonsterInfoButtons.Clear();
		if(EvolutionEnableList != null)EvolutionEnableList.Clear();
		base.ObjectDelete ();
	}

	public override void Destroy ()
	{
		if(MonsterInfoButtons != null){
			MonsterInfoButtons.Clear();
			MonsterInfoButtons = null;
		}
		if(EvolutionEnableList != null){
			EvolutionEnableList.Clear();
			EvolutionEnableList = null;
		}
		base.Destroy ();
	}
	public virtual void SetCreateObjects(MonsterStatusInfo[] StatusInfoList, int[] BoxID, int[] PartsType, int[] SaleNum,bool GraphicReflesh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(StatusInfoList,BoxID,PartsType,SaleNum,GraphicReflesh,Finish));
	}
	protected virtual IEnumerator GraphicRefleshCoroutine(MonsterStatusInfo[] StatusInfoList,int[] BoxID,int[] PartsType,int[] SaleNum, bool GraphicReflesh, Handler Finish){
		MonsterStatusList = StatusInfoList;
		this.BoxID = BoxID;
		this.PartsType = PartsType;
		this.SaleNum = SaleNum;
		// The graphic refresh flag passes to the base before any rebuild decision is made.
		SetGraphicReflash(GraphicReflesh);
		if(GraphicReflesh){
			SetViewCount(StatusInfoList.Length);
			if(AnchorList == null){
				AnchorCreate(StatusInfoList.Length,model.PlacementRevers,40);
				bool loop = true;
				CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate(){
					loop = false;
				}));
				while(loop){
					yield return 0;
				}
				// After the slots exist, EvolutionEnableList gets one false per status, so
				// DisplayHomeUnitBoxPartsModelIcon can index it by MonsterListIndex.
				EvolutionEnableList.Clear();
				for(int i=0;i<StatusInfoList.Length;i++){
					EvolutionEnableList.Add(false);
				}
				AddButtons();
				ActiveUpdate(0,1,0,1);
			}else{
				AddButtons();
			}
			
		}
		Finish();
	}
	protected virtual IEnumerator InitCreateCoroutine(Handler Finish){
		ViewObject.Clear();
		yield return 0;
		Finish();
	}
	
	protected virtual void CreateObjectThumbnail(){
		if(AnchorPositionList != null){
			for(int i=0;i<AnchorPositionList.Count;i++){
				if(AnchorPositionList[i].GetActive){
					int p = AnchorPositionList[i].AnchorID;
					// The graphic comes from list position i, while the slot comes from that
					// position's AnchorID p.
					int graphicID = MonsterStatusList[i].MonsterGraphicID;
					VariableObjectStatus ViewObj = ViewObject[p];
					if(ViewObj == null)continue;
					if(graphicID != -1){
						// A first visit starts a load. An anchor change with no loader running
						// hands the existing thumbnail sprite to this anchor and finishes the
						// previous holder's change. An anchor change while a load is running shows
						// the dummy monster thumbnail.
						if(AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject){
							AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine(AnchorPositionList[i],graphicID)));
						}else if(AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg){
							if(ViewObj.ThumbObject != null){
								AnchorPositionList[i].AnchorChenge(ViewObj.ThumbObject.GetComponent<tk2dSprite>());
								if(ViewObj.SetThumbID != i && ViewObj.SetThumbID != -1){
									AnchorPositionList[ViewObj.SetThumbID].ChengeAnchorFinish();
								}
								ViewObj.SetThumbID = i;
							}
						}else if(AnchorPositionList[i].ChengeAnchorFlg && ViewObj.ThumbObject != null){
							tk2dSprite ThumbnailSprite = ViewObj.ThumbObject.GetComponent<tk2dSprite>();
							MonsterThumbnailGraphicModel model = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
							ThumbnailSprite.SetSprite(model.Collection,model.ThumbnailGraphicName);
						}
						// For each visible slot with a graphic, the button is enabled and both
						// press and hold receive the box ID of position i. For example, BoxID[2] =
						// 517 gives {517} to slot p.
						ViewObj.VariableObject.GetComponent<tk2dButton>().enabled = true;
						HomeInnerTransitionModel Model = ViewObj.TransModel[0];
						Model.DownButtonSpecialArguments = new int[]{BoxID[i]};
						Model.HoldButtonSpecialArguments = new int[]{BoxID[i]};
					}
				}
			}
		}
	}
	protected virtual void ObjectViewRefresh(){
		DisplayItems Item = new DisplayItems();
		ClearDisplayItems(out Item);
	}
	/// <summary>
	/// At max level, StatusString0 gets the colour prefix and InlineStyling is set, while
	/// StatusString1 stays plain. Level 99 of 99 gives "^m09LV.99" and "LV.99", and level 50 gives
	/// "LV.50" for both.
	/// </summary>
	protected void SetMonsterLevelString(ref DisplayItems Items, MonsterStatusInfo MonsterStatus){
		if(MonsterStatus.Level == MonsterStatus.baseStatus.MaxLevel){
			Items.InlineStyling = true;
			Items.StatusString0 = LevelMaxStringColor + LevelString + MonsterStatus.Level.ToString();
			Items.StatusString1 = LevelString + MonsterStatus.Level.ToString();
		}else{
			Items.StatusString0 = LevelString + MonsterStatus.Level.ToString();
			Items.StatusString1 = Items.StatusString0;
		}
	}
	protected void SetDisplayItemsString(ref DisplayItems Items, string str){
		Items.StatusString0 = str;
		Items.StatusString1 = Items.StatusString0;
	}
	/// <summary>
	/// Returns with no change for a negative AnchorID, a missing status or a slot without
	/// UnitBoxParts. Otherwise every part is hidden first, so the flags below only switch parts on
	/// and nothing left over from the slot's previous unit stays visible.
	/// </summary>
	protected virtual void DisplayHomeUnitBoxPartsModelIcon(DisplayItems Items){
		if(Items.AnchorID < 0)return;
		HomeUnitBoxPartsModel Model = ViewObject[Items.AnchorID].UnitBoxParts;
		if(Items.MonsterStatus == null || Model == null)return;
		Model.Team.SetActive(false);
		Model.ExemptObject.SetActive(false);
		Model.FavoriteObject.SetActive(false);
		Model.FavoriteIcon.SetActive(false);
		Model.CostOver.SetActive(false);
		Model.SaleObject.SetActive(false);
		Model.HideShadow1.SetActive(false);
		Model.HideShadow2.SetActive(false);
		Model.LevelObject.SetActive(false);
		Model.RareRoot.SetActive(false);
		Model.Using.SetActive(false);
		Model.UsingTeamMain.SetActive(false);
		Model.UsingTeamSub.SetActive(false);
		Model.UsingHelper.SetActive(false);
		Model.PlusStatus.SetActive(false);
		Model.TypeIcon.gameObject.SetActive(false);
		Model.SkillLevelObject.SetActive(false);
		Model.SelectEffectObject.SetActive(false);
		
		// The evolution marker is not part of the blanket hide. It is cleared, together with this
		// position's entry in EvolutionEnableList, only when DispEvolution is absent.
		if((Items.DisplayFlag & DispEvolution) != DispEvolution){
			EvolutionEnableList[Items.MonsterListIndex] = false;
			Model.Evolutionable.SetActive(false);
		}
		
		if(Items.MonsterStatus == null)return;
		if((Items.DisplayFlag & DispTeam) == DispTeam)Model.Team.SetActive(true);
		if((Items.DisplayFlag & DispMainTeam) == DispMainTeam){
			Model.Using.SetActive(true);
			Model.UsingTeamMain.SetActive(true);
		}
		if((Items.DisplayFlag & DispSubTeam) == DispSubTeam){
			Model.Using.SetActive(true);
			Model.UsingTeamSub.SetActive(true);
		}
		if((Items.DisplayFlag & DispHelper) == DispHelper){
			Model.Using.SetActive(true);
			Model.UsingHelper.SetActive(true);
		}
		if((Items.DisplayFlag & DispOver) == DispOver)Model.CostOver.SetActive(true);
		if((Items.DisplayFlag & DispSale) == DispSale)Model.SaleObject.SetActive(true);
		if((Items.DisplayFlag & DispExempt) == DispExempt)Model.ExemptObject.SetActive(true);
		if((Items.DisplayFlag & DispFavorite) == DispFavorite)Model.FavoriteObject.SetActive(true);
		// The count is read from the class-level SaleNum array at MonsterListIndex.
		if((Items.DisplayFlag & DispSaleNum) == DispSaleNum)Model.SaleCount.text = SaleNum[Items.MonsterListIndex].ToString();
		if((Items.DisplayFlag & DispHideShadow) == DispHideShadow){
			Model.HideShadow1.SetActive(true);
			Model.HideShadow2.SetActive(true);
		}
		if((Items.DisplayFlag & DispLevelObject) == DispLevelObject)Model.LevelObject.SetActive(true);
		if((Items.DisplayFlag & DispLevel) == DispLevel){
			for(int i=0;i<Model.LevelCount.Length;i++){
				// Label 0 shows StatusString0, possibly styled. Every other label shows
				// StatusString1.
				if(i == 0){
					if(Items.InlineStyling){
						Model.LevelCount[i].inlineStyling = true;
						Model.LevelCount[i].text = Items.StatusString0;
					}else{
						Model.LevelCount[i].text = Items.StatusString0;
					}
				}else{
					Model.LevelCount[i].text = Items.StatusString1;
				}
			}
		}
		if((Items.DisplayFlag & DispFavoriteIcon) == DispFavoriteIcon)Model.FavoriteIcon.SetActive(true);
		if((Items.DisplayFlag & DispRare) == DispRare){
			Model.RareRoot.SetActive(true);
			for(int i=0;i<Model.RareObjects.Length;i++){
				// Rare counts from 1: a rare of 3 lights RareObjects[2] and turns off the others.
				if(i == Items.MonsterStatus.baseStatus.Rare - 1){
					Model.RareObjects[i].SetActive(true);
				}else{
					Model.RareObjects[i].SetActive(false);
				}
			}
		}
		if((Items.DisplayFlag & DispPlusStatus) == DispPlusStatus){
			Model.PlusStatus.SetActive(true);
			for(int i=0;i<Model.LevelCount.Length;i++)Model.PlusHP[i].text = PlusString + Items.MonsterStatus.HPPlus.ToString();
			for(int i=0;i<Model.LevelCount.Length;i++)Model.PlusATK[i].text = PlusString + Items.MonsterStatus.ATKPlus.ToString();
			for(int i=0;i<Model.LevelCount.Length;i++)Model.PlusREC[i].text = PlusString + Items.MonsterStatus.RECPlus.ToString();
		}
		if((Items.DisplayFlag & DispEvolution) == DispEvolution){
			// The first activation records true and shows the marker. If it was recorded but the
			// object is inactive, the marker is shown again.
			if(!EvolutionEnableList[Items.MonsterListIndex]){
				EvolutionEnableList[Items.MonsterListIndex] = true;
				Model.Evolutionable.SetActive(true);
			}else if(!Model.Evolutionable.activeSelf){
				Model.Evolutionable.SetActive(true);
			}
		}
		if((Items.DisplayFlag & DispSkillLevel) == DispSkillLevel){
			Model.SkillLevelObject.SetActive(true);
			for(int i=0;i<Model.SkillLevelText.Length;i++){
				// Only label 0 gets the coloured prefix, and only when the active skill level
				// equals its maximum.
				if(i == 0 && Items.MonsterStatus.ActiveSkillLevel == Items.MonsterStatus.GetActiveSkillMaxLevel()){
					Model.SkillLevelText[i].inlineStyling = true;
					Model.SkillLevelText[i].text = SkillLevelMaxStringColor + SkillLevelString + Items.MonsterStatus.ActiveSkillLevel.ToString();
				}else{
					Model.SkillLevelText[i].text = SkillLevelString + Items.MonsterStatus.ActiveSkillLevel.ToString();
				}
			}
		}
		if((Items.DisplayFlag & DispType) == DispType){
			Model.TypeIcon.gameObject.SetActive(true);
			Model.TypeIcon.SetSprite(Items.IconName);
		}
		if((Items.DisplayFlag & DispSelectEffect) == DispSelectEffect)Model.SelectEffectObject.SetActive(true);
		
		
		PlayerUnitAttackFrameModel Frame = ViewObject[Items.AnchorID].MonsterFrameModel;
		// A slot whose frame failed to load has no frame to recolour.
		if (Frame == null) return;
		// The base attribute indexes the frame and decoration sprite name arrays to recolour the
		// slot frame.
		Frame.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(Frame.UnitFrameSpriteNames[Items.MonsterStatus.baseStatus.Attribute]);
		Frame.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(Frame.UnitDecoSpriteNames[Items.MonsterStatus.baseStatus.Attribute]);
		
	}
	
	public override void ActiveUpdate (float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		base.ActiveUpdate (minX, maxX, minY, maxY);
		// Until anchors exist there are no positions to map, so thumbnail setup and refresh are
		// skipped.
		if (AnchorPositionList == null) return;
		CreateObjectThumbnail();
		ObjectViewRefresh();
	}
	
	/// <summary>
	/// A value type filled for one slot at a time by subclasses, with ref helpers setting its
	/// strings. It is then passed by value to DisplayHomeUnitBoxPartsModelIcon.
	/// </summary>
	protected struct DisplayItems{
		public int DisplayFlag;
		public int AnchorID;
		public int SaleNum;
		public MonsterStatusInfo MonsterStatus;
		public int MonsterListIndex;
		public string StatusString0;
		public string StatusString1;
		public bool InlineStyling;
		public string IconName;
		
	}
}
