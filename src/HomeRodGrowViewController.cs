/*
 * Fills the rod evolution screen from the rod currently being viewed and its evolution target,
 * both read from RodViewManager. For each registered view model it writes the element, leader
 * skill text, power, name, rank, coin cost, held money and material counts, and it toggles the
 * button effects by whether evolution is possible. ViewUpdate runs the base update without a
 * callback and then starts a coroutine. Finish is called only from that coroutine: at once when
 * there is no evolution target, otherwise after every thumbnail is built. Thumbnails are created
 * one at a time, and each one is awaited by polling a flag that its completion handler clears.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 1 PartsLeftRodInfo
/// 2 PartsRight1MaterialList
/// </summary>
public class HomeRodGrowViewController : HomeViewControllerBase
{
    /// <summary>
    /// One entry per model passed to AddModel, in registration order; every text and thumbnail pass
    /// walks this list.
    /// </summary>
    private List<HomeRodGrowViewModel> ViewModels;
    public HomeRodGrowViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj)
        : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeRodGrowViewModel>();
    }
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        // Expects the value object to carry a HomeRodGrowViewModel component; whatever
        // GetComponent returns is stored as is.
        HomeRodGrowViewModel Model = m.ValueObject.GetComponent<HomeRodGrowViewModel>();
        ViewModels.Add(Model);
    }
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        // Passing null keeps the base class from signalling completion; Finish goes to the
        // coroutine instead, so the caller is told only after the graphics are done.
        base.ViewUpdate(GraphicReflesh, null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh,Finish));
    }
    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh,Handler Finish)
    {
        RodBoxInfo NowRodStatus = AbstractManager<RodViewManager>.GetInstance().GetViewRodInfo();
        PlayerPassiveSkillParam Nowppsp = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(NowRodStatus.BaseStatus.LeaderSkillID);
		RodBoxInfo EvolRodStatus = AbstractManager<RodViewManager>.GetInstance().GetEvolRodInfo();
        // With no evolution target nothing is written to the views, but Finish still runs so the
        // caller is not left waiting.
        if (EvolRodStatus == null)
        {
            Finish();
            yield break;
        }
        PlayerPassiveSkillParam Selectppsp = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(EvolRodStatus.BaseStatus.LeaderSkillID);
        bool EvolutionFlg = false;
        bool isEnoughMoney = false;
        if(EvolRodStatus != null) {
            // The comparison is inclusive: a cost of 500 with exactly 500 money counts as enough.
            isEnoughMoney = EvolRodStatus.BaseStatus.EvolutionCoin <= AbstractManager<PlayerInfoManager>.GetInstance().MyMoney;
        }
        // Evolution is allowed only when the material check for the target rod passes and the
        // money is enough; if either fails, EvolutionFlg stays false and the off effect is shown.
        if (AbstractManager<RodBoxManager>.GetInstance().GetAfterMaterialCheck(EvolRodStatus.BaseStatus.RodMasterID) && isEnoughMoney)
        {
            EvolutionFlg = true;
        }
           
		RodStatus.PowerUpMaterialStatus[] ItemIDs = EvolRodStatus.BaseStatus.MaterialMasterIDs;
        List<ItemInfoModelBase> ItemInfoModelList = new List<ItemInfoModelBase>();
        for(int i  = 0 ;i < ItemIDs.Length;i++)
        {
            ItemInfoModelList.Add(AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(7,ItemIDs[i].MaterialID));
        }
        List<string> ItemCountTexts = new List<string>();
        // Always builds five texts, one per material slot. For a rod needing two materials, slots
        // 0 and 1 get "held/required" text such as "3/5", and slots 2 to 4 get an empty string,
        // which clears what they showed before.
        for (int i = 0; i < 5;i++)
        {
            string CountText  = string.Empty;
            if (ItemIDs.Length > i)
            {
                int possesionCount = AbstractManager<ItemPossessionManager>.GetInstance().GetMaterialCount(ItemIDs[i]);
                CountText =possesionCount+"/"+ItemIDs[i].Count;
            }
            ItemCountTexts.Add(CountText);
        }


        for (int i = 0; i < ViewModels.Count; i++)
        {

            SetRodListInfo(ViewModels[i].NowRodInfo,NowRodStatus,Nowppsp);
            SetRodListInfo(ViewModels[i].EvolRodInfo,EvolRodStatus,Selectppsp);
            for (int a = 0; a < ViewModels[i].MoneyCount.Length; a++)
            {
                    ViewModels[i].MoneyCount[a].text = EvolRodStatus.BaseStatus.EvolutionCoin.ToString();
            }

			for (int a = 0; a < ItemCountTexts.Count; a++) {
				// Each view model's MaterialAnchor array must hold at least as many entries as
				// ItemCountTexts (five), because every slot is written by index.
				ViewModels[i].MaterialAnchor[a].CountText.text = ItemCountTexts[a];
			}

			for (int a = 0; a < ViewModels[i].MyMoneyCount.Length; a++) {
				// When money is short, only the first money label gets inline styling and the
				// extra prefix. Every other label, and the first one when money suffices, gets the
				// plain amount with styling turned back off.
				if (a == 0 && !isEnoughMoney) {
					ViewModels[i].MyMoneyCount[a].inlineStyling = true;
					ViewModels[i].MyMoneyCount[a].text = "^m02" + AbstractManager<PlayerInfoManager>.GetInstance().MyMoney.ToString();
				} else {
					if (ViewModels[i].MyMoneyCount[a].inlineStyling) {
						ViewModels[i].MyMoneyCount[a].inlineStyling = false;
					}
					ViewModels[i].MyMoneyCount[a].text = AbstractManager<PlayerInfoManager>.GetInstance().MyMoney.ToString ();
				}
			}

            ViewModels[i].ButtonOnEffect.SetActive(EvolutionFlg);
            ViewModels[i].ButtonOffEffect.SetActive(!EvolutionFlg);
        }
        // All texts and effects are written before the first yield; only the graphics below load
        // over several frames.
        for (int i = 0; i < ViewModels.Count; i++)
		{
            bool loop =true;
            SetCreateObject_RodThumbNail(NowRodStatus.BaseStatus,ViewModels[i].NowRodInfo.Anchor,false,GraphicReflesh,new Handler(()=>{
				loop = false;
			}));
			// Polls once per frame until the completion handler clears the flag, so the next
			// thumbnail starts only after this one is done.
			while(loop) {
				yield return 0;
			}
            loop = true;
            SetCreateObject_RodThumbNail(EvolRodStatus.BaseStatus, ViewModels[i].EvolRodInfo.Anchor,false,GraphicReflesh,new Handler(()=>{
				loop = false;
			}));
			while(loop) {
				yield return 0;
			}

            // Each material icon uses the GraphicID gathered earlier and goes into the material
            // anchor with the same index j.
            for (int j = 0; j < ItemInfoModelList.Count; j++)
            {
				loop = true;
				SetCreateObject_Item(ItemInfoModelList[j].GraphicID,ViewModels[i].MaterialAnchor[j].Anchor,false,GraphicReflesh,new Handler(()=>{
						loop = false;
					}));
				while(loop)
				{
					yield return 0;
				}
            }
        }
        Finish();
    }

    /// <summary>
    /// Writes one rod into an info model. The rod and its skill are null-checked separately. A null
    /// rod sets the element to -1, blanks the power and name, and sets the rank and rod power to
    /// "0". A null skill blanks both skill texts.
    /// </summary>
    private void SetRodListInfo(HomeRodList2InfoModel Info,RodBoxInfo RodStatus,PlayerPassiveSkillParam ppsp) {
        if (RodStatus != null) {
            SetElement(Info.ElementModel,RodStatus.BaseStatus.RodAttribute);
        }
        else {
            SetElement(Info.ElementModel, -1);
        }

        for(int i = 0 ;i < Info.SkillName.Length;i++)
        {
            if (ppsp != null)
            {
                Info.SkillName[i].text = ppsp.name;
            }else {
                Info.SkillName[i].text = string.Empty;
            }
        }
        for(int i = 0 ;i < Info.SkillDescription.Length;i++)
        {
            if (ppsp != null)
            {
                Info.SkillDescription[i].text = ppsp.desc;
            }else {
                Info.SkillDescription[i].text = string.Empty;
            }
        }
        for (int i = 0; i < Info.Power.Length; i++)
        {
            if (RodStatus != null)
            {
                Info.Power[i].text = RodStatus.BaseStatus.mgp.ToString();
            }else {
                Info.Power[i].text = string.Empty;
            }
        }
        for(int i = 0 ;i < Info.RodName.Length;i++)
        {
            if (RodStatus != null)
            {
                Info.RodName[i].text = RodStatus.BaseStatus.RodName;
            }
            else {
                Info.RodName[i].text = string.Empty;
            }
        }
       
        // The base rank object shows when SeriesStage is 0, and the rank object otherwise; a null
        // rod leaves their last state.
        if (RodStatus != null)
        {
            Info.RodRankBaseObject.SetActive(RodStatus.BaseStatus.SeriesStage == 0);
            Info.RodRankObject.SetActive(RodStatus.BaseStatus.SeriesStage != 0);
        }

		for(int i = 0 ;i < Info.RodRank.Length;i++)
		{
            if (RodStatus != null)
            {
                Info.RodRank[i].text = RodStatus.BaseStatus.GetSeriesText();
            }
            else {
                Info.RodRank[i].text = "0";
            }
		}
		for (int i = 0; i < Info.RodPower.Length; i++)
		{
            if (RodStatus != null)
            {
                Info.RodPower[i].text = RodStatus.BaseStatus.mgp.ToString();
            }
            else {
                Info.RodPower[i].text = "0";
            }
		}

        // The skill section and the rod section are toggled from one shared RodBoxManager flag, so
        // exactly one of them is active.
        bool flg = AbstractManager<RodBoxManager>.GetInstance().ChageInfoFlg;
        Info.SkillRoot.SetActive(flg);
        Info.RodRoot.SetActive(!flg);

    }
}
