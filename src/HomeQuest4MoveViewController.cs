/*
 * Fills a quest screen with one team's rod details and the status of each monster slot, then
 * builds the rod thumbnail and the monster images under their anchors. ViewUpdate does the text
 * work at once and hands the rest to a coroutine on CoroutineObject. That coroutine builds the rod
 * thumbnail for each view model one after another. It then starts the monster builds for all view
 * models together and counts their callbacks down. Finish runs only after every build has reported
 * back. Monster anchors stay hidden from the text pass until CreateObjectCoroutine turns each one
 * back on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class HomeQuest4MoveViewController : HomeViewControllerBase
{
    /// <summary>
    /// Filled by AddModel, one HomeQuest4MoveViewModel for each added value model, and read on
    /// every update.
    /// </summary>
    private List<HomeQuest4MoveViewModel> ViewModels;

    public HomeQuest4MoveViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
    :base(type,CoroutineObj)
    {
        ViewModels = new List<HomeQuest4MoveViewModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        // The component is added without a null check, so each value object passed in must carry a
        // HomeQuest4MoveViewModel.
        var Model = m.ValueObject.GetComponent<HomeQuest4MoveViewModel>();
        ViewModels.Add(Model);
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    #region ViewUpdate
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        // The base gets a null callback so that Finish is not raised early; the coroutine below
        // raises it once all objects are created.
        base.ViewUpdate(GraphicReflesh, null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        // The currently selected team is shown unless ViewUnitNumber names a unit; -1 means no
        // override.
        int SelectNum = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;
        if(this.ViewUnitNumber != -1)
        {
            SelectNum = this.ViewUnitNumber;
        }
        UnitInfo u_info = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfo(SelectNum);
        UnitMonsterStatusInfo[] um_info = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitPlusHelper(SelectNum);
        RodStatus r_status = AbstractManager<RodDefineManager>.GetInstance().GetRodStatus(u_info.RodID);

        // When the unit has no rod status, these stay 0 and the leader skill is looked up with -1.
        // The screen then shows attribute 0, stage "0" and power "0".
        int RodAttribute = 0;
        int SeriesStage = 0;
        int mgp = 0;
        PlayerPassiveSkillParam ppsp;
        if(r_status == null)
        {
            ppsp = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(-1);
        }
        else
        {
            ppsp = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(r_status.LeaderSkillID);
            RodAttribute = r_status.RodAttribute;
            SeriesStage = r_status.SeriesStage;
            mgp = r_status.mgp;
        }

        for(int i=0;i<this.ViewModels.Count;++i)
        {
            SetElement(ViewModels[i].RodElementModel, RodAttribute);
            for(int f=0;f<ViewModels[i].SkillFlaver.Length;++f)
            {
                ViewModels[i].SkillFlaver[f].text = ppsp.desc;
            }
            for(int f=0;f<ViewModels[i].SkillName.Length;++f)
            {
                ViewModels[i].SkillName[f].text = ppsp.name;
            }
            for(int p=0;p<ViewModels[i].RankCount.Length;++p)
            {
                ViewModels[i].RankCount[p].text = SeriesStage.ToString();
            }
            // The two roots are exclusive: stage 0 shows the base root, and any other stage shows
            // the count root with the number.
            ViewModels[i].RankBaseRoot.SetActive(SeriesStage == 0);
            ViewModels[i].RankCountRoot.SetActive(SeriesStage != 0);
            for(int p=0;p<ViewModels[i].PowerCount.Length;++p)
            {
                ViewModels[i].PowerCount[p].text = mgp.ToString();
            }
            this.SetUnitStatus(ViewModels[i].MonsterAnchors,um_info);

            // Every monster anchor is hidden here; CreateObjectCoroutine makes each one visible
            // again when its build step runs, even if it has no monster.
            for(int e=0;e<this.ViewModels[i].MonsterAnchors.Length;++e)
            {
                ViewModels[i].MonsterAnchors[e].Anchor.SetActive(false);
            }
        }

        // Old created objects are removed only on a graphic refresh, before anything new is made.
        if(GraphicReflesh)
        {
            ObjectDelete();
        }
        // Rod thumbnails are built one model at a time; each wait ends only when that thumbnail's
        // callback clears loop.
        for(int i=0;i<this.ViewModels.Count;++i)
        {
            bool loop = true;
            this.SetCreateObject_RodThumbNail(r_status,
                                              ViewModels[i].RodAnchor,
                                              false,
                                              GraphicReflesh,
                                              new Handler(()=>{
                                                  loop = false;
                                              }));
            while(loop)
            {
                yield return 0;
            }
        }
        // One extra frame passes between the rod thumbnails and the monster builds.
        yield return 0;

        // All monster builds start at once, and count is lowered by each callback. For example,
        // with 2 view models count starts at 2 and the wait ends after both have finished.
        int count = ViewModels.Count;
        for(int i=0;i<this.ViewModels.Count;++i)
        {
            this.SetCreateObject(ViewModels[i].MonsterAnchors,
                                 um_info,
                                 GraphicReflesh,
                                 new Handler(()=>{
                                     --count;
                                 }));
        }
        while(count > 0)
        {
            yield return 0;
        }


        Finish();
    }

    /// <summary>
    /// Writes each slot's element, level, attack and recovery values into its labels.
    /// MainSubChangeFlg true reads the Main entry and false reads the Sub entry. u_info is indexed
    /// by anchor position, so it needs at least as many entries as there are anchors.
    /// </summary>
    public void SetUnitStatus(HomeQuest4MoveViewMonsterInfo[] MonsterAnchors,UnitMonsterStatusInfo[] u_info)
    {
        var CInfo = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowCInfo();

        for(int i=0;i<MonsterAnchors.Length;++i)
        {
            BoxMonsterStatusInfo info;
            if(CInfo.MainSubChangeFlg)
            {
                info = u_info[i].Main;
            }
            else
            {
                info = u_info[i].Sub;
            }

            if(info.MonsterStatus != null)
            {
                SetElement(MonsterAnchors[i].ElementModel, info.MonsterStatus.baseStatus.Attribute);
                for(int e=0;e<MonsterAnchors[i].Lv.Length;++e)
                {
                    // At max level only the first Lv label gets inline styling and the prefixed
                    // text; other labels, and all labels below max, show the plain level.
                    if(e==0 &&
                       info.MonsterStatus.Level == info.MonsterStatus.baseStatus.MaxLevel)
                    {
                        MonsterAnchors[i].Lv[0].inlineStyling = true;
                        MonsterAnchors[i].Lv[0].text = "^m09" + info.MonsterStatus.Level.ToString();
                    }
                    else
                    {
                        MonsterAnchors[i].Lv[e].text = info.MonsterStatus.Level.ToString();
                    }
                }
                for(int e=0;e<MonsterAnchors[i].Atk.Length;++e)
                {
                    MonsterAnchors[i].Atk[e].text = info.MonsterStatus.NowAllATK().ToString();
                }
                for(int e=0;e<MonsterAnchors[i].Rec.Length;++e)
                {
                     MonsterAnchors[i].Rec[e].text = info.MonsterStatus.NowAllREC().ToString();
                }
            }
            else
            {
                // An empty slot gets element -1, and every label is set to "0".
                SetElement(MonsterAnchors[i].ElementModel, -1);
                for(int e=0;e<MonsterAnchors[i].Lv.Length;++e)
                {
                    MonsterAnchors[i].Lv[e].text = "0";
                }
                for(int e=0;e<MonsterAnchors[i].Atk.Length;++e)
                {
                    MonsterAnchors[i].Atk[e].text = "0";
                }
                for(int e=0;e<MonsterAnchors[i].Rec.Length;++e)
                {
                    MonsterAnchors[i].Rec[e].text = "0";
                }
            }
        }
    }

    /// <summary>
    /// Runs asynchronously; Finish is raised once every anchor in the array has finished its create
    /// step.
    /// </summary>
    public void SetCreateObject(HomeQuest4MoveViewMonsterInfo[] MonsterAnchors, UnitMonsterStatusInfo[] u_info,
                                bool GraphicReflesh, Handler Finish)
    {
        CoroutineObject.StartCoroutine(SetCreateObjectWait(MonsterAnchors, u_info, GraphicReflesh, Finish));
    }

    private IEnumerator SetCreateObjectWait(HomeQuest4MoveViewMonsterInfo[] MonsterAnchors, UnitMonsterStatusInfo[] u_info,
                                            bool GraphicReflesh, Handler Finish)
    {
        var CInfo = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowCInfo();

        // One countdown per anchor; with an empty array count is 0, so Finish runs on the first
        // pass with no wait.
        int count = MonsterAnchors.Length;
        for(int i=0;i<MonsterAnchors.Length;++i)
        {
            CoroutineObject.StartCoroutine(CreateObjectCoroutine(MonsterAnchors[i], u_info[i],
                                                                 CInfo.MainSubChangeFlg, GraphicReflesh, new Handler(()=>{
                --count;
            })));
        }

        while(count > 0)
        {
            yield return 0;
        }

        Finish();
    }

    /// <summary>
    /// Builds the image for one slot. It picks Main or Sub using the same flag as SetUnitStatus,
    /// and only asks the factory when the slot has a monster and a graphic refresh was requested.
    /// </summary>
    private IEnumerator CreateObjectCoroutine(HomeQuest4MoveViewMonsterInfo MonsterAnchors, UnitMonsterStatusInfo u_info,
                                              bool Main, bool GraphicReflesh, Handler Finish)
    {
        GameObject obj1 = null;
        bool loop1 = true;
        
        loop1 = true;
        BoxMonsterStatusInfo status;
        if(Main)
        {
            status = u_info.Main;
        }
        else
        {
            status = u_info.Sub;
        }
        MonsterAnchors.Anchor.SetActive(true);
        if(status.MonsterStatus != null &&
           GraphicReflesh)
        {
            int ID = status.MonsterStatus.baseStatus.GraphicID;
            int Attribute = status.MonsterStatus.baseStatus.Attribute;

            // The first handler gets the created object and the second ends the wait without one,
            // leaving obj1 null so nothing is attached.
            AbstractManager<MonsterFactory>.GetInstance().CreatePlane(ID, 
                                                                 new HandlerObject((GameObject a)=>{
                obj1 = a;
                loop1 = false;
            }),
                                                                 new Handler(()=>{
                loop1 = false;
            }));
            while(loop1)
            {
                yield return 0;
            }
            if(obj1 != null)
            {
                if(MonsterAnchors.Anchor != null)
                {
                    // A wrapper object at the anchor's origin, layer and unit scale holds the
                    // copy, so the copy sits exactly on the anchor.
                    var addObj = new GameObject();
                    addObj.transform.parent = MonsterAnchors.Anchor.transform;
                    addObj.layer = MonsterAnchors.Anchor.layer;
                    addObj.transform.localPosition = Vector3.zero;
                    addObj.transform.localScale = Vector3.one;
                    
                    var addobj1 = GameObject.Instantiate(obj1) as GameObject;
                    addobj1.transform.parent = addObj.transform;
                    addobj1.transform.localPosition = Vector3.zero;
                    addobj1.transform.localScale = Vector3.one;
                    addobj1.layer = MonsterAnchors.Anchor.layer;
                    
                    
                    
                    // The wrapper is added to ala; the copy is its child.
                    this.ala.Add(addObj);
                }
                // The object returned by the factory is destroyed after copying, even if the
                // anchor is gone; only the instantiated copy stays in the scene.
                UnityEngine.Object.Destroy(obj1);
                
            }
        }


        // Finish is called on every path, so the countdown in SetCreateObjectWait always reaches
        // zero.
        Finish();
    }
    #endregion

    #region 変数作成
    #endregion
}
