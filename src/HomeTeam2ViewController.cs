/*
 * Runs the team-organization home panel. Each added model contributes a view model, a variable
 * list controller and a selection-frame model. ViewUpdate lets the base update without a callback,
 * then a coroutine writes cost, box, HP and attack totals into every text slot, builds thumbnail
 * rows, feeds box monster data to each variable controller, and finally calls Finish. Each
 * asynchronous step is serialized by a local flag that a callback clears and the coroutine polls
 * once per frame. Shine events toggle single selection frames, and Destroy unhooks those events
 * and releases the controllers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class HomeTeam2ViewController : HomeViewControllerBase
{
    /// <summary>
    /// Parallel lists filled together in AddModel, so entry i of each list comes from the same
    /// added model and indices line up across all three.
    /// </summary>
    List<HomeTeam2ViewModel> ViewModels;
    List<HomeVariableTeam2Controller> VariableControllers;
    List<HomeTeamUnitSelectFrame> UnitSelectFrameModel;

    public HomeTeam2ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
            : base(type, CoroutineObj)
    {
        // The lists start empty and grow only through AddModel.
        ViewModels = new List<HomeTeam2ViewModel>();
        VariableControllers = new List<HomeVariableTeam2Controller>();
        UnitSelectFrameModel = new List<HomeTeamUnitSelectFrame>();
    }

    public override void InitializeEvent(HomeViewCommandEvent e)
    {
        base.InitializeEvent(e);
        // These handlers are removed in Destroy by assigning null, which drops every subscriber on
        // those two events, not only this controller's.
        ViewEvents.OrganizationShineOnEvent += new HandlerINT(ShineOn);
        ViewEvents.OrganizationShineOffEvent += new Handler(ShineOff);

    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);

        // The view object must carry a HomeTeam2ViewModel component; its variable model and select
        // frame model are taken from it.
        HomeTeam2ViewModel VM = m.ValueObject.GetComponent<HomeTeam2ViewModel>();

        ViewModels.Add(VM);
        VariableControllers.Add(new HomeVariableTeam2Controller(VM.VariableModel, CoroutineObject));
        UnitSelectFrameModel.Add(VM.SelectFrameModel);

        // Every frame of every model is hidden each time a model is added, so a newly attached
        // panel starts with no highlight.
        UnitSelectFramesSetActive(false);
    }

    public override void Destroy()
    {

        ViewEvents.OrganizationShineOnEvent = null;
        ViewEvents.OrganizationShineOffEvent = null;

        // Variable controllers are destroyed and the lists cleared before the base Destroy runs.
        for (int i = 0; i < VariableControllers.Count; i++)
        {
            VariableControllers[i].Destroy();
        }
        VariableControllers.Clear();
        UnitSelectFrameModel.Clear();

        base.Destroy();
    }

    public override void ObjectDelete()
    {
        base.ObjectDelete();


    }

    public override void ViewUpdate(bool GraphicReflesh,Handler Finish)
    {
        // The base receives null rather than Finish, so the caller's callback fires once, at the
        // end of ViewUpdateCoroutine after all asynchronous builds complete.
        base.ViewUpdate(GraphicReflesh,null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh,Finish));
    }

    IEnumerator ViewUpdateCoroutine(bool GraphicReflesh,Handler Finish)
    {
        // The totals are read once before the loops, so every view model shows the same values.
        int boxCount = AbstractManager<BoxManager>.GetInstance().NowBoxMonsterCount;
        int boxMaxCount = AbstractManager<BoxManager>.GetInstance().BoxMaxMonsterCount;
        int costCount = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo().GetAllCost();
        int allHP = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo().GetAllHP();
        int allAtk = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo().GetAllATK();
        
        int costMaxCount = AbstractManager<PlayerInfoManager>.GetInstance().MyMaxCost;
        int SelectNum = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;
        if (ViewUnitNumber != -1)
        {
            SelectNum = ViewUnitNumber;
        }
        // The unit array is fetched with the team number read above; ViewUnitNumber, when set,
        // replaces SelectNum before this fetch.
        UnitMonsterStatusInfo[] um_info = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnit(SelectNum);
        for (int j = 0; j < ViewModels.Count; j++)
        {
            if (ViewUnitNumber != -1)
            {
                SelectNum = ViewUnitNumber;
            }

            for (int k = 0; k < ViewModels[j].CostCount.Length; k++)
            {
                // Cost shows as current/max: a cost of 45 with a maximum of 60 gives "45/60" in
                // every text slot. The box count below uses the same form.
                ViewModels[j].CostCount[k].text = costCount.ToString() + "/" + costMaxCount.ToString();
            }

            for (int k = 0; k < ViewModels[j].BoxCount.Length; k++)
            {
                ViewModels[j].BoxCount[k].text = boxCount.ToString() + "/" + boxMaxCount.ToString();
            }

            for (int k = 0; k < ViewModels[j].ALLHP.Length; k++)
            {
                ViewModels[j].ALLHP[k].text = allHP.ToString();
            }

            for (int k = 0; k < ViewModels[j].ALLATK.Length; k++)
            {
                ViewModels[j].ALLATK[k].text = allAtk.ToString();
            }
        }


        // Thumbnail rows are built for one view model at a time. The Finish callback clears loop,
        // and the coroutine yields one frame per poll until that happens.
        for (int j = 0; j < ViewModels.Count; j++)
        {
            bool loop = true;
            
            SetCreateObject_ThumbNail(ViewModels[j].MonsterAnchor, um_info, GraphicReflesh,new Handler(()=>{loop=false;}));
            
            while (loop)
            {
                yield return 0;
            }
        }

        List<int> BoxIDList = new List<int>();
        List<int> PartsTypeList = new List<int>();
        List<int> SaleNumList = new List<int>();
        List<MonsterStatusInfo> MonsterStatusInfoList = new List<MonsterStatusInfo>();

        // The box contents, sorted for the unit-organize screen, are flattened into four parallel
        // arrays indexed by box position, which every variable controller receives.
        BoxMonsterStatusInfo[] BoxInfo = AbstractManager<BoxManager>.GetInstance().GetNowBoxInfo(BoxManager.SortCalledScreenType.UnitOrganize);
        for (int i = 0; i < BoxInfo.Length; i++)
        {
            PartsTypeList.Add(AbstractManager<BoxManager>.GetInstance().GetBoxMonsterPartsTypeforBoxID_Team(BoxInfo[i].BoxID));
            SaleNumList.Add(AbstractManager<SaleManager>.GetInstance().GetSelectCountforBoxID(BoxInfo[i].BoxID));
            BoxIDList.Add(BoxInfo[i].BoxID);
            MonsterStatusInfoList.Add(BoxInfo[i].MonsterStatus);
        }

        for (int i = 0; i < VariableControllers.Count; i++)
        {
            bool loop = true;

            VariableControllers[i].SetCreateObjects(
                MonsterStatusInfoList.ToArray(),
                BoxIDList.ToArray(),
                PartsTypeList.ToArray(),
                SaleNumList.ToArray(),
                VariableReflesh,
                new Handler(()=>{loop=false;})
            );

            // Once a list is built its height is known, so the scroll limit below is set from it,
            // and only for models flagged to scroll. model and ScrollTouchIDDict are indexed by
            // the same i as the controllers.
            while(loop){
                yield return 0;
            }

            //スクロール設定
            if (model[i].ScrollMoveFlg) AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], VariableControllers[i].GetNowVariableModelHeight());
        }

        // Finish is invoked directly, so callers must pass a non-null handler.
        Finish();
    }

    public void ShineOn(int num)
    {
        UnitSelectFrameOn(num);
    }

    public void ShineOff()
    {
        UnitSelectFramesSetActive(false);
    }

    /// <summary>
    /// Maps a flat slot number to a frame. Numbers below MaxUnitMenberCount - 1 select that main
    /// frame; otherwise MaxUnitMenberCount is subtracted to get a sub frame. With
    /// MaxUnitMenberCount 5, num 2 lights main frame 2, num 7 lights sub frame 2, and num 4 gives
    /// -1, which UnitSelectFrameSetActive ignores.
    /// </summary>
    public void UnitSelectFrameOn(int num)
    {
        int SelectNum = 0;
        bool Main;
        if (num < AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitMenberCount - 1)
        {
            SelectNum = num;
            Main = true;
        }
        else
        {
            SelectNum = (num - AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitMenberCount);
            Main = false;
        }

        UnitSelectFrameSetActive(SelectNum, Main, true);
    }

    /// <summary>
    /// Sets main and sub frames 0 through MaxUnitCount - 2 to Active. Each inner call already
    /// covers every frame model, and the outer loop repeats the whole pass once per model.
    /// </summary>
    public void UnitSelectFramesSetActive(bool Active)
    {
        if (UnitSelectFrameModel != null)
        {
            //ボタン選択フレーム消去
            for (int i = 0; i < UnitSelectFrameModel.Count; i++)
            {
                for (int j = 0; j < AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitCount - 1; j++)
                {
                    UnitSelectFrameSetActive(j, true, Active);
                }
                for (int j = 0; j < AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitCount - 1; j++)
                {
                    UnitSelectFrameSetActive(j, false, Active);
                }
            }
        }
    }

    /// <summary>
    /// For each model, collects its five main and five sub frame objects in slot order and toggles
    /// the one at SelectNum in the chosen group. A SelectNum below 0 or at 5 or above returns from
    /// the whole method at the first model.
    /// </summary>
    public void UnitSelectFrameSetActive(int SelectNum, bool Main, bool Active)
    {
        if (UnitSelectFrameModel == null) return;

        //ボタン選択フレーム消去
        for (int i = 0; i < UnitSelectFrameModel.Count; i++)
        {
            GameObject[] objMain = new GameObject[]{UnitSelectFrameModel[i].SelectFrameMain1_Object,
                                                    UnitSelectFrameModel[i].SelectFrameMain2_Object,
                                                    UnitSelectFrameModel[i].SelectFrameMain3_Object,
                                                    UnitSelectFrameModel[i].SelectFrameMain4_Object,
                                                    UnitSelectFrameModel[i].SelectFrameMain5_Object};

            GameObject[] objSub = new GameObject[]{UnitSelectFrameModel[i].SelectFrameSub1_Object,
                                                   UnitSelectFrameModel[i].SelectFrameSub2_Object,
                                                   UnitSelectFrameModel[i].SelectFrameSub3_Object,
                                                   UnitSelectFrameModel[i].SelectFrameSub4_Object,
                                                   UnitSelectFrameModel[i].SelectFrameSub5_Object};

            GameObject[] obj;

            if (Main)
            {
                obj = objMain;
            }
            else
            {
                obj = objSub;
            }

            if (SelectNum < 0 || obj.Length <= SelectNum) return;

            obj[SelectNum].SetActive(Active);
        }
    }



    /// <summary>
    /// Starts the build as a coroutine on the shared MonoBehaviour and returns at once; completion
    /// is reported only through Finish.
    /// </summary>
    public void SetCreateObject_ThumbNail(
        GameObject[] Anchors,
        UnitMonsterStatusInfo[] u_info,
        bool GraphicReflesh,
        Handler Finish
    )
    {
        CoroutineObject.StartCoroutine(CreateObjectCoroutine_ThumbNail(Anchors, u_info, GraphicReflesh, Finish));
    }

    IEnumerator CreateObjectCoroutine_ThumbNail(
        GameObject[] Anchors,
        UnitMonsterStatusInfo[] u_info,
        bool GraphicReflesh,
        Handler Finish
    )
    {
        bool loop = true;

        for (int i = 0; i < Anchors.Length; i++)
        {
            loop = true;

            BoxMonsterStatusInfo status;
            // The first five anchors show the Main member of u_info entries 0 to 4, and later
            // anchors show Sub of entry i - 5, so anchor 7 shows u_info[2].Sub. u_info must hold
            // an entry for every index used.
            if (i < 5)
            {
                status = u_info[i].Main;
            }
            else
            {
                status = u_info[i - 5].Sub;
            }

            // Each slot finishes before the next starts, so anchors fill in order.
            CoroutineObject.StartCoroutine(CreateObject_ThumbNail(status, Anchors[i], GraphicReflesh, new Handler(() => { loop = false; })));

            while (loop)
            {
                yield return 0;
            }
        }

        Finish();
    }

    private IEnumerator CreateObject_ThumbNail(BoxMonsterStatusInfo status, GameObject Anchor, bool GraphicReflesh, Handler Finish)
    {
        GameObject obj1 = null;
        // loop2 starts false and becomes true only just before the frame request, after the
        // thumbnail wait has ended.
        GameObject obj2 = null;
        bool loop1 = true;
        bool loop2 = false;

        // Nothing is built for an empty slot or when GraphicReflesh is false, but Finish is still
        // called so the caller's wait loop ends.
        if (status.MonsterStatus != null && GraphicReflesh)
        {
            int ID = status.MonsterStatus.baseStatus.GraphicID;
            int Attribute = status.MonsterStatus.baseStatus.Attribute;

            AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(ID, null, (a) =>
            {
                obj1 = a;
                loop1 = false;
            });
            while (loop1)
            {
                yield return 0;
            }

            loop2 = true;
            // The frame request clears loop2 from either its result callback or its second
            // handler, so the wait ends even when no frame object is delivered.
            AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, (a) =>
            {
                obj2 = a;
                loop2 = false;
            }, new Handler(()=>{loop2=false;}));
            while (loop2)
            {
                yield return 0;
            }

            if (obj1 != null)
            {
                //生成用親オブジェクト
                GameObject addObj = new GameObject();
                // A new container under Anchor holds the thumbnail and the optional frame, so both
                // are registered as one object.
                addObj.transform.parent = Anchor.transform;
                addObj.transform.localPosition = Vector3.zero;
                addObj.transform.localScale = Vector3.one;
                addObj.layer = Anchor.layer;


                // The factory results are cloned here and the originals destroyed further down, so
                // only the copies stay in the scene.
                GameObject addobj1 = GameObject.Instantiate(obj1) as GameObject;
                addobj1.transform.parent = addObj.transform;
                addobj1.transform.localPosition = Vector3.zero;
                addobj1.transform.localScale = Vector3.one;
                addobj1.layer = Anchor.layer;

                if (obj2 != null)
                {
                    GameObject addobj2 = GameObject.Instantiate(obj2) as GameObject;
                    addobj2.transform.parent = addObj.transform;
                    addobj2.transform.localPosition = new Vector3(0f, 0f, 0f);
                    addobj2.transform.localScale = Vector3.one;
                    addobj2.ChangeLayer(Anchor.layer);
                    PlayerUnitAttackFrameModel elementModel = addobj2.GetComponent<PlayerUnitAttackFrameModel>();
                    // Attribute indexes both sprite-name arrays to pick the deco and frame sprites
                    // for the monster's attribute, so it must lie within both arrays.
                    elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
                    elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);
                    // The thumbnail is reparented into the frame's MonsterAnchor so it draws
                    // inside the frame.
                    addobj1.transform.parent = elementModel.MonsterAnchor.transform;
                    addobj1.transform.localPosition = Vector3.zero;
                    addobj1.transform.localScale = Vector3.one;

                    //フレーム上には何かしらのコライダーやインタラクトがついているので、重複による不具合が出ないようにコライダー削除
                    addobj2.GetComponent<tk2dButton>().enabled = false;
                    addobj2.GetComponent<BoxCollider>().enabled = false;
                }

                // Only the container is added to ala; the children come along with it.
                ala.Add(addObj);

                GameObject.Destroy(obj1);

                if (obj2 != null)
                {
                    GameObject.Destroy(obj2);
                }
            }
        }

        Finish();
    }


    public override void Update()
    {
        base.Update();
        // Every frame, each variable controller is updated with the fixed arguments 0, 1, 0, 1.
        for (int i = 0; i < VariableControllers.Count; i++)
            VariableControllers[i].ActiveUpdate(0f, 1f, 0f, 1f);
    }
}
