/*
 * Runs the trial home panel. Each added model contributes a view model and a variable list
 * controller at matching indices. ViewUpdate reads the current tab from the trial manager and sets
 * each view model's tab buttons, description blocks and unclaimed-reward icons right away. A
 * coroutine then rebuilds each variable list with that tab's trials, one controller at a time,
 * before calling Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeTrialViewController : HomeViewControllerBase
{
    List<HomeTrialViewModel> ViewModels;
    List<HomeVariableTrialController> VariableControllers;

    public HomeTrialViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
            : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeTrialViewModel>();
        VariableControllers = new List<HomeVariableTrialController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeTrialViewModel VM = m.ValueObject.GetComponent<HomeTrialViewModel>();
        ViewModels.Add(VM);
        // The list controller is built from the view model's VariableObject and shares the
        // coroutine host.
        VariableControllers.Add(new HomeVariableTrialController(VM.VariableObject, CoroutineObject)); 
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        // The base receives null, so Finish runs only at the end of the coroutine.
        base.ViewUpdate(GraphicReflesh,null);
        // The tab is read once here for the button and description logic. The trial list is
        // fetched through a second GetNowTab call.
        TrialManager.TabType tabType = AbstractManager<TrialManager>.GetInstance().GetNowTab();
        //タブの種類ごとのマスタ取得
        CMergeTrialMasters[] Trials = AbstractManager<TrialManager>.GetInstance().GetNowTabTypeTrialList(AbstractManager<TrialManager>.GetInstance().GetNowTab());
        for (int i = 0; i < ViewModels.Count; i++)
        {
            //現在振り分けられているタブに当たるタブにボタンのスプライトを切り替え
            ViewModels[i].DayryButtonOn.SetActive(tabType == TrialManager.TabType.Dayly);
            ViewModels[i].WeeklyButtonOn.SetActive(tabType == TrialManager.TabType.weekly);
            ViewModels[i].EventButtonOn.SetActive(tabType == TrialManager.TabType.Event);
            ViewModels[i].IndefiniteButtonOn.SetActive(tabType == TrialManager.TabType.Indefinite);
            // Each tab has a paired on and off object. When tabType is one of the four tabs, that
            // tab shows its on object and the other three show their off objects.
            ViewModels[i].DaylyButtonOff.SetActive(!(tabType == TrialManager.TabType.Dayly));
            ViewModels[i].WeeklyButtonOff.SetActive(!(tabType == TrialManager.TabType.weekly));
            ViewModels[i].EventButtonOff.SetActive(!(tabType == TrialManager.TabType.Event));
            ViewModels[i].IndefiniteButtonOff.SetActive(!(tabType == TrialManager.TabType.Indefinite));

            //現在の振り分けられているタブに当たるタブの描画オブジェクト（説明文）表示
            ViewModels[i].EventDescInfo.SetActive(tabType == TrialManager.TabType.Event);
            // The normal description shows for every tab except Event and Indefinite, so
            // Indefinite shows neither block. NonTrialDescInfo is set on its own and appears
            // whenever the trial list is empty.
            ViewModels[i].NormalDescInfo.SetActive(tabType != TrialManager.TabType.Event && tabType != TrialManager.TabType.Indefinite);
            ViewModels[i].NonTrialDescInfo.SetActive(Trials.Length == 0);

            //未受領のトライアル報酬があったら報酬アイコン表示
            ViewModels[i].DayryAchievementIcon.SetActive(AbstractManager<TrialManager>.GetInstance().GetNowTabTypeAchievementFlg(TrialManager.TabType.Dayly));
            // Reward icons are set for all four tabs on every update, whichever tab is current.
            ViewModels[i].WeeklyAchievementIcon.SetActive(AbstractManager<TrialManager>.GetInstance().GetNowTabTypeAchievementFlg(TrialManager.TabType.weekly));
            ViewModels[i].EventAchievementIcon.SetActive(AbstractManager<TrialManager>.GetInstance().GetNowTabTypeAchievementFlg(TrialManager.TabType.Event));
            ViewModels[i].IndefiniteAchievementIcon.SetActive(AbstractManager<TrialManager>.GetInstance().GetNowTabTypeAchievementFlg(TrialManager.TabType.Indefinite));
        }
        // Trials is fetched before the coroutine starts, so every controller receives the same
        // array.
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(Trials,GraphicReflesh, Finish));
        
    }

    IEnumerator ViewUpdateCoroutine(
                    CMergeTrialMasters[] Trials,
                    bool GraphicReflesh,
                    Handler Finish)
    { 
        bool loop = false;

        // Controllers are rebuilt one after another, each waiting for its Finish callback before
        // the next starts. The scroll limit is then set from the built height for models flagged
        // to scroll.
        for (int i = 0; i < VariableControllers.Count; i++)
        {
            loop = true;

            VariableControllers[i].CreateVariableObjects(
                Trials,
                VariableReflesh,
                new Handler(()=>{loop=false;}));

            while(loop){
                yield return 0;
            }

            //スクロール設定
            if (model[i].ScrollMoveFlg) AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], VariableControllers[i].GetNowVariableModelHeight());
        }

        // Finish is invoked directly and must be non-null.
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
