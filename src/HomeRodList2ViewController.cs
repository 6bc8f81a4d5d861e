/*
 * Compares the rod equipped on the selected unit with the rod the player has picked, and lists the
 * owned rods below. The coroutine looks up both rods by ID in RodBoxManager and fills the now and
 * selected panels of every view model. It then builds their thumbnails one at a time, rebuilds
 * every variable rod list, sets the scroll limits and calls Finish. Destroy writes -1 as the
 * selected rod ID in PlayerInfoManager before the base teardown.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HomeRodList2ViewController : HomeViewControllerBase
{
    private List<HomeRodList2ViewModel> ViewModels;
	/// <summary>
	/// Indexed together with model[i] and ScrollTouchIDDict[i] in the coroutine, so it relies on
	/// one controller per AddModel call.
	/// </summary>
	private List<HomeVariableRod2Controller> VariableControllers;
    public HomeRodList2ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj)
        : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeRodList2ViewModel>();
		VariableControllers = new List<HomeVariableRod2Controller>();
    }
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeRodList2ViewModel Model = m.ValueObject.GetComponent<HomeRodList2ViewModel>();
        ViewModels.Add(Model);
		VariableControllers.Add(new HomeVariableRod2Controller(Model.VariableModel,CoroutineObject));
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh,null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh,Finish));
    }
    public override void Destroy()
    {
        // The pick stored in PlayerInfoManager is overwritten with -1 whenever this controller is
        // destroyed, so it does not carry past this screen.
        AbstractManager<PlayerInfoManager>.GetInstance().SetSelectRodID(-1);
        base.Destroy();
    }
    /// <summary>
    /// Fills panels the same way as the grow screen, with two differences: the skill/rod toggle
    /// comes from the Chenge argument, and a null rod sets Power to "0" instead of an empty string.
    /// </summary>
    private void SetRodListInfo( HomeRodList2InfoModel Info,RodBoxInfo RodStatus,PlayerPassiveSkillParam ppsp,bool Chenge)
    {
        if (RodStatus != null)
        {
            SetElement(Info.ElementModel, RodStatus.BaseStatus.RodAttribute);
        }
        else {
            SetElement(Info.ElementModel, -1);
        }


        for (int i = 0; i < Info.SkillName.Length; i++)
        {
            if (ppsp != null)
            {
                Info.SkillName[i].text = ppsp.name;
            }
            else {
                Info.SkillName[i].text = string.Empty;
            }
        }
        for (int i = 0; i < Info.SkillDescription.Length; i++)
        {
            if (ppsp != null)
            {
                Info.SkillDescription[i].text = ppsp.desc;
            }
            else {
                Info.SkillDescription[i].text = string.Empty;
            }
        }
        for (int i = 0; i < Info.Power.Length; i++)
        {
            if (RodStatus != null)
            {
                Info.Power[i].text = RodStatus.BaseStatus.mgp.ToString();
            }
            else {
                Info.Power[i].text = "0";
            }
        }
        for (int i = 0; i < Info.RodName.Length; i++)
        {
            if (RodStatus != null)
            {
                Info.RodName[i].text = RodStatus.BaseStatus.RodName;
            }
            else {
                Info.RodName[i].text = string.Empty;
            }
        }
        // A null rod leaves both rank objects in the active state they already had.
        if (RodStatus != null)
        {
            Info.RodRankBaseObject.SetActive(RodStatus.BaseStatus.SeriesStage == 0);
            Info.RodRankObject.SetActive(RodStatus.BaseStatus.SeriesStage != 0);
        }
        for (int i = 0; i < Info.RodRank.Length; i++)
        {
            if (RodStatus != null)
            {
                Info.RodRank[i].text =  RodStatus.BaseStatus.GetSeriesText();
            } else {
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



		// Exactly one of the skill root and the rod root is active, chosen by Chenge.
		Info.SkillRoot.SetActive(Chenge);
		Info.RodRoot.SetActive(!Chenge);
    }
    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        // A selected unit is required, since Info is dereferenced directly. Its RodID may still
        // match no box entry, in which case NowRodStatus and Nowppsp stay null and the panel is
        // filled with blanks and zeros.
        UnitInfo Info = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo();
        int NowRodID = Info.RodID;
        RodBoxInfo NowRodStatus = AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(NowRodID);
        PlayerPassiveSkillParam Nowppsp = null;
        if (NowRodStatus != null) {
			Nowppsp = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(NowRodStatus.BaseStatus.LeaderSkillID);
        }

        int SelectRodID =  AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectRodID();
        // If the picked ID matches no box entry, SelectRodStatus is null and the selected rod
        // object is hidden below.
        RodBoxInfo SelectRodStatus = AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(SelectRodID);
        PlayerPassiveSkillParam Selectppsp = null;
        if (SelectRodStatus != null) {
            Selectppsp = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(SelectRodStatus.BaseStatus.LeaderSkillID);
        }
        // Read once and passed to both panels so they show the same section.
        bool chageFlg = AbstractManager<RodBoxManager>.GetInstance().ChageInfoFlg;



        for (int i = 0; i < ViewModels.Count; i++)
        {
		    SetRodListInfo(ViewModels[i].NowRodInfo,NowRodStatus,Nowppsp,chageFlg);
            // The selected panel is filled even when hidden; with a null rod this resets its texts
            // to blanks and zeros.
            ViewModels[i].SelectRodObject.SetActive(SelectRodStatus != null);
            SetRodListInfo(ViewModels[i].SelectRodInfo,SelectRodStatus,Selectppsp,chageFlg);
        }


        for (int i = 0; i < ViewModels.Count; i++)
		{
            bool loop =true;
            // Thumbnails are requested only for rods that exist, so a missing rod leaves its
            // anchor as it was and adds no wait.
            if (NowRodStatus != null)
            {
                SetCreateObject_RodThumbNail(NowRodStatus.BaseStatus,ViewModels[i].NowRodInfo.Anchor,false,GraphicReflesh,new Handler(()=>{
							loop = false;
						}));
					while(loop) {
						yield return 0;
					}
            }
			if(SelectRodStatus != null)
			{
            	// loop must be set again because the previous wait left it false.
            	loop = true;
            	SetCreateObject_RodThumbNail(SelectRodStatus.BaseStatus,ViewModels[i].SelectRodInfo.Anchor,false,GraphicReflesh,new Handler(()=>{
							loop = false;
						}));
				while(loop) {
					yield return 0;
            	}
			}
        }

		// List building starts only after the thumbnails for both panels of every view model are
		// done.
		for (int i = 0; i < VariableControllers.Count; i++) {
            bool loop = true;
			VariableControllers[i].SetCreateObjects(AbstractManager<RodBoxManager>.GetInstance().GetPossessionRodList(),AbstractManager<RodBoxManager>.GetInstance().ChageInfoFlg,VariableReflesh,new Handler(()=>{
				loop =false;
            }));
            while(loop)
            {
                yield return 0;
            }
			if (model[i].ScrollMoveFlg)
			{
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], VariableControllers[i].GetNowVariableModelHeight());
			}
		}

        Finish();
    }

	public override void Update()
	{
		base.Update();
		for(int i=  0; i < VariableControllers.Count; i++) {
			VariableControllers[i].ActiveUpdate(0,1,0,1);
		}
	}
}
