/*
 * Shows the rod and monster team of one unit in each registered view. This covers the rod's
 * element, leader skill name and text, series stage and power, then a rod thumbnail and a plane
 * model with stats for each monster slot. ViewUpdate runs the base update without a callback and
 * starts a coroutine that fills the labels and builds the rod thumbnail view by view. It then
 * waits one more frame and builds the monster slots view by view before calling Finish. The
 * monster slots of one view are built concurrently, and a countdown decides when that view is
 * done.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HomeEventQuest04MoveViewController : HomeViewControllerBase
{
    List<HomeQuest4MoveViewModel> ViewModels;

    public HomeEventQuest04MoveViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeQuest4MoveViewModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);

        HomeQuest4MoveViewModel viewModel = m.ValueObject.GetComponent<HomeQuest4MoveViewModel>();
        ViewModels.Add(viewModel);
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);

        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        // The selected team is used unless ViewUnitNumber is set; any value other than -1 pins the
        // view to that unit.
        int SelectNum = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;
        if (ViewUnitNumber != -1)
        {
            SelectNum = ViewUnitNumber;
        }

        UnitInfo u_info = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfo(SelectNum);
        UnitMonsterStatusInfo[] um_info = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitPlusHelper(SelectNum);

        RodStatus r_status = AbstractManager<RodDefineManager>.GetInstance().GetRodStatus(u_info.RodID);

        int RodAttribute = 0;
        int SeriesStage = 0;
        int mgp = 0;

        PlayerPassiveSkillParam ppsp;
        // Without rod status, the leader skill is looked up with -1, and element, series stage and
        // power stay 0.
        if (r_status == null)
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

        for (int i = 0; i < ViewModels.Count; i++)
        {
            SetElement(ViewModels[i].RodElementModel, RodAttribute);

            for (int j = 0; j < ViewModels[i].SkillFlaver.Length; j++)
            {
                ViewModels[i].SkillFlaver[j].text = ppsp.desc;
            }

            for (int j = 0; j < ViewModels[i].SkillName.Length; j++)
            {
                ViewModels[i].SkillName[j].text = ppsp.name;
            }

            for (int j = 0; j < ViewModels[i].RankCount.Length; j++)
            {
                ViewModels[i].RankCount[j].text = SeriesStage.ToString();
            }
            // The base graphic is shown for series stage 0 and the count graphic for any other
            // stage, so exactly one of the two is active.
            ViewModels[i].RankBaseRoot.SetActive(SeriesStage == 0);
            ViewModels[i].RankCountRoot.SetActive(SeriesStage != 0);

            for (int j = 0; j < ViewModels[i].PowerCount.Length; j++)
            {
                ViewModels[i].PowerCount[j].text = mgp.ToString();
            }

            // Every slot is hidden first and shown again by CreateObjectCoroutine as it is filled.
            for (int j = 0; j < ViewModels[i].MonsterAnchors.Length; j++)
            {
                ViewModels[i].MonsterAnchors[j].Anchor.SetActive(false);
            }
        }
        
        for (int i = 0; i < ViewModels.Count; i++)
        {
            bool loop = true;

            // Views are handled one at a time: the callback clears loop, and the coroutine waits
            // for it before the next view's thumbnail starts.
            SetCreateObject_RodThumbNail(r_status, ViewModels[i].RodAnchor, false, GraphicReflesh, () =>
            {
                loop = false;
            });
            while (loop)
            {
                yield return 0;
            }

        }

        // One extra frame passes between the rod thumbnails and the monster slots.
        yield return 0;

        for (int i = 0; i < ViewModels.Count; i++)
        {
            bool loop = true;

            SetCreateObject(ViewModels[i].MonsterAnchors, um_info, GraphicReflesh, () =>
            {
                loop = false;
            });
            while (loop)
            {
                yield return 0;
            }
        }
        Finish();
    }

    public void SetCreateObject(HomeQuest4MoveViewMonsterInfo[] MonsterAnchors, UnitMonsterStatusInfo[] u_info, bool GraphicReflesh, Handler Finish)
    {
        CoroutineObject.StartCoroutine(SetCreateObjectWait(MonsterAnchors, u_info, GraphicReflesh, Finish));
    }

    IEnumerator SetCreateObjectWait(HomeQuest4MoveViewMonsterInfo[] MonsterAnchors, UnitMonsterStatusInfo[] u_info, bool GraphicReflesh, Handler Finish)
    {
        HomeInnerCommonInfo CInfo = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowCInfo();

        // Countdown of slots still loading. Each slot's coroutine decrements it on completion, and
        // the loop below waits until it reaches 0; with 5 anchors, Finish runs after the fifth
        // decrement.
        int count = MonsterAnchors.Length;
        for (int i = 0; i < MonsterAnchors.Length; i++)
        {
            // u_info is read at the same index as the anchors, so it must hold at least as many
            // entries. MainSubChangeFlg picks the Main or Sub status for every slot in this pass.
            CoroutineObject.StartCoroutine(CreateObjectCoroutine(MonsterAnchors[i], u_info[i], CInfo.MainSubChangeFlg, GraphicReflesh, () =>
            {
                count--;
            }));
        }

        while (count > 0)
        {
            yield return 0;
        }

        Finish();
    }

    IEnumerator CreateObjectCoroutine(HomeQuest4MoveViewMonsterInfo MonsterAnchors, UnitMonsterStatusInfo u_info, bool Main, bool GraphicReflesh, Handler Finish)
    {
        GameObject obj1 = null;
        bool loop1 = true;

        loop1 = true;

        BoxMonsterStatusInfo status;
        if (Main)
        {
            status = u_info.Main;
        }
        else
        {
            status = u_info.Sub;
        }

        MonsterAnchors.Anchor.SetActive(true);

        // A slot with no monster status gets element -1 and zero for level, attack and recovery.
        if (status.MonsterStatus != null)
        {
            // Without a graphic refresh the model is not recreated, but the element and stat
            // labels below are still rewritten.
            if (GraphicReflesh)
            {
                int ID = status.MonsterStatus.baseStatus.GraphicID;
                int Attribute = status.MonsterStatus.baseStatus.Attribute;

                // Both the success and failure callbacks clear loop1, so the wait ends either way;
                // on failure obj1 stays null and no model is added.
                AbstractManager<MonsterFactory>.GetInstance().CreatePlane(ID, (a) =>
                {
                    obj1 = a;
                    loop1 = false;
                }, () =>
                {
                    loop1 = false;
                });
                while (loop1)
                {
                    yield return 0;
                }

                if (obj1 != null)
                {
                    // An empty wrapper is placed under the anchor at zero position and unit scale
                    // on the anchor's layer, and a copy of the loaded plane goes under it; the
                    // wrapper is recorded in ala.
                    GameObject addObj = new GameObject();
                    addObj.transform.parent = MonsterAnchors.Anchor.transform;
                    addObj.transform.localPosition = Vector3.zero;
                    addObj.transform.localScale = Vector3.one;
                    addObj.layer = MonsterAnchors.Anchor.layer;

                    GameObject addobj1 = GameObject.Instantiate(obj1);
                    addobj1.transform.parent = addObj.transform;
                    addobj1.transform.localPosition = Vector3.zero;
                    addobj1.transform.localScale = Vector3.one;
                    addobj1.layer = MonsterAnchors.Anchor.layer;

                    ala.Add(addObj);

                    // The loaded object itself is destroyed after copying, so only the
                    // instantiated copy remains.
                    GameObject.Destroy(obj1);
                }
            }

            SetElement(MonsterAnchors.ElementModel, status.MonsterStatus.baseStatus.Attribute);

            for (int i = 0; i < MonsterAnchors.Lv.Length; i++)
            {
                // At max level, only the first label switches to inline styling and gets the fixed
                // style prefix before the number; every other label shows the plain level.
                if (i == 0 && status.MonsterStatus.Level == status.MonsterStatus.baseStatus.MaxLevel)
                {
                    MonsterAnchors.Lv[0].inlineStyling = true;
                    MonsterAnchors.Lv[0].text = "^m09" + status.MonsterStatus.Level.ToString();
                }
                else
                {
                    MonsterAnchors.Lv[i].text = status.MonsterStatus.Level.ToString();
                }
            }
            for (int i = 0; i < MonsterAnchors.Atk.Length; i++)
            {
                MonsterAnchors.Atk[i].text = status.MonsterStatus.NowAllATK().ToString();
            }
            for (int i = 0; i < MonsterAnchors.Rec.Length; i++)
            {
                MonsterAnchors.Rec[i].text = status.MonsterStatus.NowAllREC().ToString();
            }
        }
        else
        {
            SetElement(MonsterAnchors.ElementModel, -1);

            for (int i = 0; i < MonsterAnchors.Lv.Length; i++)
            {
                MonsterAnchors.Lv[i].text = "0";
            }
            for (int i = 0; i < MonsterAnchors.Atk.Length; i++)
            {
                MonsterAnchors.Atk[i].text = "0";
            }
            for (int i = 0; i < MonsterAnchors.Rec.Length; i++)
            {
                MonsterAnchors.Rec[i].text = "0";
            }
        }
        Finish();
    }
}
