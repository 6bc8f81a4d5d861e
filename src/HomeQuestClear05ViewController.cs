/// <summary>
/// Fills a shorter ranking result screen on every registered view model with the raw current
/// ranking points and the best points, which are 0 when no ranking info exists. The event title is
/// always shown. The new-record marker for current points follows the record flag, and Finish is
/// called right away.
/// </summary>
public class HomeQuestClear05ViewController : HomeViewControllerBase {
    
    private System.Collections.Generic.List<HomeQuestClear05ViewModel> ViewModels;
    
    public HomeQuestClear05ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : 
            base(type, CoroutineObj) {
        this.ViewModels = new System.Collections.Generic.List<HomeQuestClear05ViewModel>();
    }
    
    public override void AddModel(HomeInnerUIStatusValueModel m) {
        base.AddModel(m);
        HomeQuestClear05ViewModel model = m.ValueObject.GetComponent<HomeQuestClear05ViewModel>();
        this.ViewModels.Add(model);
    }
    
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish) {
        base.ViewUpdate(GraphicReflesh, null);
        QuestInfo quest = AbstractManager<QuestManager>.GetInstance().GetQuestInfo();
        for (int i = 0; (i < this.ViewModels.Count); i++) {
            for (int ii = 0; (ii < this.ViewModels[i].Weight.Length); ii++) {
                this.ViewModels[i].Weight[ii].text = AbstractManager<QuestManager>.GetInstance().GetRankingPoint().ToString();
            }
            CMergeUserRanking range = AbstractManager<QuestManager>.GetInstance().GetRankingInfo();
            bool flg = AbstractManager<QuestManager>.GetInstance().GetRankingPointNewRecode();
            int max = 0;
            // The rank is read from the ranking info here but never written to this screen.
            int rank = 0;
            if ((range != null)) {
                max = range.AcquirePoint;
                rank = range.OrderNo;
            }
            for (int ii = 0; (ii < this.ViewModels[i].MaxWeight.Length); ii++) {
                this.ViewModels[i].MaxWeight[ii].text = max.ToString();
            }
            // No quest type check here, so the event title shows for daily quests too.
            this.ViewModels[i].EventTitleRoot.SetActive(true);
            this.ViewModels[i].MaxWeightNewRecode.SetActive(false);
            this.ViewModels[i].WeightNewRecode.SetActive(flg);
        }
        Finish();
    }
}
