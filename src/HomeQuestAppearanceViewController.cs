/*
 * Fills the screen for one monster's appearance stages. A coroutine writes the monster's name and
 * builds its thumbnail for each view model in turn. It then collects the boss icon and attribute
 * of every appearance stage and passes them to each variable controller one after another. After
 * each controller finishes it sets the scroll limit for that index, and Finish runs at the end.
 * Update keeps every variable controller's active state current each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System;

public class HomeQuestAppearanceViewController : HomeViewControllerBase
{
    private List<HomeQuestAppearanceViewModel> ViewModels;
    /// <summary>
    /// One controller is made for each added model, built on that model's VariableObject, so index
    /// i of both lists refers to the same model.
    /// </summary>
    private List<HomeVariableQuestAppearanceController> VariableControllers;
    public HomeQuestAppearanceViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
    :base(type,CoroutineObj)
    {
        ViewModels = new List<HomeQuestAppearanceViewModel>();
        VariableControllers = new List<HomeVariableQuestAppearanceController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        var Model = m.ValueObject.GetComponent<HomeQuestAppearanceViewModel>();
        ViewModels.Add(Model);
        VariableControllers.Add(new HomeVariableQuestAppearanceController(Model.VariableObject,
                                                                          CoroutineObject));
    }



    #region ViewUpdate
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        // The base gets a null callback; Finish is raised by the coroutine after every controller
        // has built its objects.
        base.ViewUpdate(GraphicReflesh, null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        var Info = AbstractManager<UnitViewManager>.GetInstance().GetViewMonsterInfo();
        for(int i=0;i<this.ViewModels.Count;++i)
        {
            for(int e=0;e<this.ViewModels[i].TarghtName.Length;++e)
            {
                ViewModels[i].TarghtName[e].text = Info.baseStatus.MonsterName;
            }
        }

        // A single flag is reused for each sequential wait, reset to true before each request and
        // cleared by its callback.
        bool loop = false;
        for(int i=0;i<this.ViewModels.Count;++i)
        {
            loop = true;
            SetCreateObject_MonsterThumbNail(Info.MonsterGraphicID,
                                             Info.baseStatus.Attribute,
                                             this.ViewModels[i].TartghtThumbAnchor,
                                             GraphicReflesh,
                                             new Handler(()=>{
                loop = false;
            }));
            while(loop)
            {
                yield return 0;
            }
        }

        loop = false;
        var Infos = AbstractManager<AppearanceManager>.GetInstance().GetAppearanceStageInfoList();
        List<int> GraphicIDs = new List<int>();
        List<int> Attributes = new List<int>();
        // GraphicIDs and Attributes are filled in the same order as Infos, so index i of all three
        // describes one stage.
        for(int i=0;i<Infos.Length;++i)
        {
            var graphic_id = Infos[i].Master.BossEnemyIcon;
            var attribute = AbstractManager<MonsterDefineManager>.GetInstance().GetAttributeForGraphicID(graphic_id);
            GraphicIDs.Add(graphic_id);
            Attributes.Add(attribute);
        }
        for(int i=0;i<this.ViewModels.Count;++i)
        {
            // The empty-list object is optional; when present it is shown only when there are no
            // appearance stages.
            if(this.ViewModels[i].NoAppearanceObject != null)
            {
                this.ViewModels[i].NoAppearanceObject.SetActive(Infos.Length == 0);
            }
        }


        for(int i=0;i<this.VariableControllers.Count;++i)
        {
            loop = true;
            // Controllers run one at a time. Index i also picks the entry in model and
            // ScrollTouchIDDict, so those must keep the same order as the controllers.
            VariableControllers[i].SetCreateObjects(GraphicIDs.ToArray(), Attributes.ToArray(),
                                                    Infos,VariableReflesh,
                                                    new Handler(()=>{
                loop = false;
            }));
            while(loop)
            {
                yield return 0;
            }
            // The scroll limit is set from the variable height once that controller's objects have
            // finished.
            if(this.model[i].ScrollMoveFlg)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(
                    ScrollTouchIDDict[i],
                    VariableControllers[i].GetNowVariableModelHeight());
            }
        }


        Finish();
    }
    #endregion


    #region 変数作成

    #endregion
    
    /// <summary>
    /// Runs every frame and refreshes every variable controller's active state with fixed
    /// arguments.
    /// </summary>
    public override void Update()
    {
        base.Update();

        for(int i=0;i<VariableControllers.Count;++i)
        {
            VariableControllers[i].ActiveUpdate(0,1,0,1);
        }
    }
}
